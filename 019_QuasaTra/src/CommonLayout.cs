/*
 * Places one sized element inside a client rectangle by content alignment and reports the free
 * space left beside it. Callers add elements with AddElement, then call SimpleLayoutOneElement,
 * which reads only the first element, stores its placed rectangle on that element and returns the
 * remaining hole; GetElement(0) then gives back the placed rectangle. Coordinates start at 0,0,
 * not at the client rectangle's location.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

class CommonLayout
{
	/// <summary>
	/// Input alignment, size and direction, plus the rectangle that SimpleLayoutOneElement fills
	/// in.
	/// </summary>
	internal class Element
	{
		internal ContentAlignment alignment;
		internal Size size;
		internal RectangleF rectangle;
		internal RightToLeft rightToLeft;
	}

	List<Element> elements = new List<Element>();
	Rectangle ClientRectangle;

	public CommonLayout(Rectangle ClientRectangle)
	{
		this.ClientRectangle = ClientRectangle;
	}

	internal void AddElement(ContentAlignment alignment, RightToLeft rightToLeft, Size size)
    {
        Element element = new Element();
        element.alignment = alignment;
        element.size = size;
		element.rightToLeft = rightToLeft;
        elements.Add(element);
    }

    internal void Layout()
    {

    }

    internal Element GetElement(int index)
    {
        return elements[index];
    }

    internal Rectangle SimpleLayoutOneElement()
    {
        // With no elements added, the list indexer throws ArgumentOutOfRangeException.
        Element element = elements[0];

        ContentAlignment alignment = element.alignment;
        Point pointElement = new Point(0, 0);
        Size sizeElement = element.size;
        Point pointHole = new Point(0, 0);
        // The hole starts as the whole client area and is cut down per alignment; MiddleCenter
        // leaves it whole.
        Size sizeHole = new Size(ClientRectangle.Width, ClientRectangle.Height);

		// Right-to-left mirrors the horizontal side, the same mapping CommonGraphics.DrawText
		// uses.
		if (element.rightToLeft == RightToLeft.Yes)
		{
			switch (element.alignment)
			{
				case ContentAlignment.TopLeft: alignment = ContentAlignment.TopRight; break;
				case ContentAlignment.TopCenter: break;
				case ContentAlignment.TopRight: alignment = ContentAlignment.TopLeft; break;
				case ContentAlignment.MiddleLeft: alignment = ContentAlignment.MiddleRight; break;
				case ContentAlignment.MiddleCenter: break;
				case ContentAlignment.MiddleRight: alignment = ContentAlignment.MiddleLeft; break;
				case ContentAlignment.BottomLeft: alignment = ContentAlignment.BottomRight; break;
				case ContentAlignment.BottomCenter: break;
				case ContentAlignment.BottomRight: alignment = ContentAlignment.BottomLeft; break;
			}
		}

		// Left alignments put the hole right of the element, right alignments keep it at x 0 with
		// reduced width, and top or bottom center shrink its height. Example: client 100x40,
		// element 20x10 MiddleLeft gives element (0,15) and hole (20,0,80,40); with right-to-left
		// it becomes MiddleRight, element (80,15), hole (0,0,80,40). Centering uses integer
		// division, so odd sizes round down.
		switch (alignment)
		{
			case ContentAlignment.TopLeft:
				pointElement.X = 0;
				pointElement.Y = 0;
				pointHole.X = sizeElement.Width;
                sizeHole.Width = ClientRectangle.Width - sizeElement.Width;
				break;

			case ContentAlignment.TopCenter:
				pointElement.X = ClientRectangle.Width/2 - sizeElement.Width / 2;
				pointHole.Y = sizeElement.Height;
                sizeHole.Height = ClientRectangle.Height - sizeElement.Height;
				break;
			
			case ContentAlignment.TopRight:
				pointElement.X = ClientRectangle.Width - sizeElement.Width;
				sizeHole.Width = ClientRectangle.Width - sizeElement.Width;
				break;

			case ContentAlignment.MiddleLeft:
				pointElement.X = 0;
				pointElement.Y = ClientRectangle.Height/2 - sizeElement.Height / 2;
				pointHole.X = sizeElement.Width;
                sizeHole.Width = ClientRectangle.Width - sizeElement.Width;
				break;

			case ContentAlignment.MiddleCenter:
				pointElement.X = ClientRectangle.Width/2 - sizeElement.Width / 2;
				pointElement.Y = ClientRectangle.Height/2 - sizeElement.Height / 2;
				break;

			case ContentAlignment.MiddleRight:
				pointElement.X = ClientRectangle.Width - sizeElement.Width;
				pointElement.Y = ClientRectangle.Height / 2 - sizeElement.Height / 2;
				sizeHole.Width = ClientRectangle.Width - sizeElement.Width;
				break;
			case ContentAlignment.BottomLeft:
				pointElement.X = 0;
				pointElement.Y = ClientRectangle.Height - sizeElement.Height;
				pointHole.X = sizeElement.Width;
                sizeHole.Width = ClientRectangle.Width - sizeElement.Width;
				break;
			case ContentAlignment.BottomCenter:
				pointElement.X = ClientRectangle.Width/2 - sizeElement.Width / 2;
				pointElement.Y = ClientRectangle.Height - sizeElement.Height;
                sizeHole.Height = ClientRectangle.Height - sizeElement.Height;

				break;
			case ContentAlignment.BottomRight:
				pointElement.X = ClientRectangle.Width - sizeElement.Width;
				pointElement.Y = ClientRectangle.Height - sizeElement.Height;
                sizeHole.Width = ClientRectangle.Width - sizeElement.Width;
				break;
		}
        element.rectangle = new RectangleF(pointElement, sizeElement);

        return new Rectangle(pointHole, sizeHole);
    }
}
