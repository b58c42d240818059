using TelneVo.Data;
using static TelneVo.Data.ProgramData;
using TelneVo.Library;
using static TelneVo.Library.Exceptions;
using TelneVo.Library.GUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Bit = TelneVo.Data.ProgramData.Bit;


namespace TelneVo.Extensions
{
  /// <summary>
  /// BitUI 표준 컨트롤 중 하나인 <see cref="BitTableLayoutPanel"/> 컨트롤에서 자료의 표시 및
  /// 편집이 이뤄지는 표의 틀을 제거하고 기능만을 남긴 컨트롤 클래스입니다.
  /// </summary>
  /// <remarks> 이 컨트롤 클래스는 일반적인 응용에서는 사용하지 못합니다. 다중 탭이 있는 응용에서 사용하며 각
  /// 레이블과 셀은 다중 탭이 지원하는 단독 자료, 예를 들면 TCON 등의 자료 각각을 표시하고 편집하는데 사용됩니다. </remarks>
  [ToolboxItem(false)]
  public class NakedBitTableLayoutPanel : BitTableLayoutPanel
  {
    #region 필드

    /// <summary>
    /// Backs Busy and the one-time flags; status changes arrive through onBusyCounterStatusChanged.
    /// </summary>
    private BoolCounter m_BusyCounter;

    private ObservableString m_TableName;

    #endregion

    #region 이벤트

    /// <summary>
    /// 빌린 상태에 따른 이벤트를 소유합니다.
    /// </summary>
    public override event EventHandler BusyChanged;

    /// <summary>
    /// 표의 이름을 설정하면 발생합니다.
    /// </summary>
    public override event EventHandler TableNameChanged;

    #endregion

    #region 속성

    /// <summary>
    /// Hidden so cells can only be placed by the constructor, which keeps the row layout that
    /// BitUICells depends on.
    /// </summary>
    private new TableLayoutControlCollection Controls { get { return base.Controls; } }

    /// <summary>
    /// 컨트롤 작동을 다중으로 요청하더라도 한번만 수행되도록 하는 KISS Mechanism를 제어합니다.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool Busy { get { return m_BusyCounter.BoolValue; } set { m_BusyCounter.BoolValue = value; } }

    [DefaultValue(null)]
    public override string TableName
    {
      get { return m_TableName.Value; }
      set { m_TableName.Value = value; }
    }

    /// <summary>
    /// 컨트롤을 열람하는 열거자 인터페이스를 얻습니다.
    /// </summary>
    [Browsable(false)]
    public override IEnumerable<BitUICell> BitUICells
    {
      // Rows 0 to RowCount-2 hold one cell each in column 0; for example 4 cells give RowCount 5
      // and this yields rows 0 to 3.
      get
      {
        // 마지막 줄은 균형을 맞추기 위한 빈 줄이므로 걸러냅니다.
        for (int i = 0; i < this.RowCount - 1; ++i)
          yield return (BitUICell)this.GetControlFromPosition(0, i);
      }
    }

    #endregion

    /// <summary>
    /// 인스턴스를 생성하기 위한 기본 생성자 메서드입니다. 각 멤버 변수만을 초기화하며 실제 표시되는
    /// 컨트롤이나 별도 클래스가 할당될때 사용되므로 외부 호출에는 적합하지 않습니다.
    /// </summary>
    private NakedBitTableLayoutPanel()
    {
      // Both helpers are created here before any other constructor body runs, so Busy and
      // TableName are usable from then on.
      this.m_BusyCounter = new BoolCounter(this, this.onBusyCounterStatusChanged);
      this.m_TableName = new ObservableString(false, null, this.onTableNameChanged);
    }

    /// <summary>
    /// 지정된 데이터와 여백 설정을 통해 필드를 초기화하고 UI 내부를 구성합니다.
    /// </summary>
    /// <param name="bitUICells"> 데이터에서 파생된 연결된 UI 스트립을 배열 형태로 지정합니다. </param>
    /// <param name="cellMargin"> UI 스트립의 여백을 지정합니다. </param>
    /// <returns> 생성된 인스턴스. </returns>
    private NakedBitTableLayoutPanel(BitUICell[] bitUICells, Padding cellMargin)
      : this()
    {
      this.SuspendLayout();
      bitUICells.SuspendLayout();

      // 열은 하나만 있고 셀은 그 열을 가득 채우도록 함...
      this.ColumnCount = 1;
      // A single 100% column lets each docked cell stretch to the full width of the panel.
      this.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

      // 셀을 적용시키며 이 시점에서는 열 간격이 일정하지 않음에 유의...
      foreach (BitUICell bitUICell in bitUICells)
      {
        // Post-increment gives the row for this cell and grows the row count, so the cells fill
        // rows 0, 1, 2 in input order.
        int rowIndex = this.RowCount++;

        bitUICell.Margin = cellMargin;
        bitUICell.AutoSize = true;
        bitUICell.Dock = DockStyle.Fill;
        // Every cell gets the same TabIndex, so tab order follows the order in which the cells
        // were added.
        bitUICell.TabIndex = 1;
        bitUICell.TabStop = true;
        bitUICell.Tag = this;

        this.RowStyles.Add(new RowStyle(SizeType.AutoSize));
        this.Controls.Add(bitUICell, 0, rowIndex);
      }

      // The columns inside the cells are only aligned after all cells exist, because the widths
      // are shared across the whole array.
      bitUICells.EvenlyDistributeIndexColumns();
      bitUICells.EvenlyDistributeDisplayColumns();

      // 빈 줄을 추가하여 균형을 맞춤...
      ++this.RowCount;
      // The trailing Percent row takes up the leftover height so the AutoSize rows stay packed at
      // the top; BitUICells skips this row.
      this.RowStyles.Add(new RowStyle(SizeType.Percent, 100));

      bitUICells.ResumeLayout(false);
      bitUICells.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// 지정된 UI 스트립에서 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="bitUICells"> 데이터에서 파생된 연결된 UI 스트립을 배열 형태로 지정합니다. </param>
    /// <returns> 생성된 인스턴스. </returns>
    public NakedBitTableLayoutPanel(BitUICell[] bitUICells)
      : this(bitUICells, new Padding(3))
    {
    }

    /// <summary>
    /// 지정된 비트 데이터에서 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="bits"> 데이터에서 파생된 연결된 UI 스트립을 배열 형태로 지정합니다. </param>
    /// <returns> 생성된 인스턴스. </returns>
    public NakedBitTableLayoutPanel(IEnumerable<Bit> bits)
      : this(createBitUICells(bits, createBitUICell))
    {
    }

    /// <summary>
    /// 지정된 확장 UI 자료에서 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="extUIDataItems"> 데이터에서 파생된 연결된 UI 스트립을 배열 형태로 지정합니다. </param>
    public NakedBitTableLayoutPanel(IEnumerable<ExtUIDataItem> extUIDataItems)
      : this(createBitUICells(extUIDataItems, createBitUICell))
    {
    }

    public override DisposableFlag GetBusyOneTimeFlag()
    {
      return this.m_BusyCounter.GetOneTimeFlag();
    }

    private void onBusyCounterStatusChanged(object sender, EventArgs e)
    {
      // While busy the whole panel is disabled so no cell can be edited during the operation.
      this.Enabled = !this.m_BusyCounter.BoolValue;

      ThreadTool.SafeInvoke(this.BusyChanged, this);
    }

    private void onTableNameChanged(object sender, EventArgs e)
    {
      ThreadTool.SafeInvoke(this.TableNameChanged, this);
    }

#region 생성도우미

    /// <summary>
    /// 주어지는 데이터들을 변환하여 UI의 구성 요소로 작동하는 인자를 연속적으로 생성합니다.
    /// </summary>
    /// <typeparam name="TSrc"> 목표가 되는 데이터의 종류를 정합니다. </typeparam>
    /// <typeparam name="TCell"> 생성한 UI 요소의 종류를 정합니다. <see cref="BitUICell"/>
    /// 클래스를 대상 또는 파생해야 합니다. </typeparam>
    /// <param name="sources"> 데이터의 연속을 지정합니다. </param>
    /// <param name="createCell"> 변환을 수행할 메서드를 지정합니다. </param>
    /// <returns> 목표가 되는 데이터를 변환한 UI 스트립 연속 목록. </returns>
    private static IEnumerable<object> yieldBitUICells<TSrc, TCell>(IEnumerable<TSrc> sources, Func<TSrc, TCell> createCell)
      where TCell : BitUICell
    {
      // for...each 문을 통해 출력되는 한 줄 중에서 예외가 발생되는 경우 인스턴스 대신 예외가 반환됨...
      foreach (TSrc source in sources)
      {
        object yielded;
        // A failing item is captured rather than thrown so the remaining items are still converted
        // and every failure can be reported together.
        try { yielded = createCell(source); }
        catch (Exception ex) { yielded = ex; }
        yield return yielded;
      }
    }

    /// <summary>
    /// 주어지는 데이터들을 변환하여 UI의 구성 요소로 작동하는 인자의 배열을 생성합니다.
    /// </summary>
    /// <typeparam name="TSrc"> 목표가 되는 데이터의 종류를 정합니다. </typeparam>
    /// <typeparam name="TCell"> 생성한 UI 요소의 종류를 정합니다. <see cref="BitUICell"/>
    /// 클래스를 대상 또는 파생해야 합니다. </typeparam>
    /// <param name="sources"> 데이터의 연속을 지정합니다. </param>
    /// <param name="createCell"> 변환을 수행할 메서드를 지정합니다. </param>
    /// <returns> 목표가 되는 데이터를 변환한 UI 스트립 배열. </returns>
    /// <exception cref="FIFOedException"> 데이터가 연속된 목록의 변환 과정에서 여러개의 예외가 발생시, 
    /// 이들 모두는 감싸진 채로 단 하나의 예외만 출력됩니다. </exception>
    private static BitUICell[] createBitUICells<TSrc, TCell>(IEnumerable<TSrc> sources, Func<TSrc, TCell> createCell)
      where TCell : BitUICell
    {
      // for...each 문을 통해 출력되는 한 줄 중에서 예외가 발생되는 경우 인스턴스 대신 예외가 반환됨...
      // 예외가 반환될 경우 투명한 예외처리를 시도하고 그 자체를 다시 예외로 지정함...
      var yielded = yieldBitUICells(sources, createCell).ToArray();

      // All items are converted before checking, so one bad item does not hide later ones. A
      // single exception is rethrown unchanged, and more than one is wrapped in FIFOedException.
      Exception[] exceptions = yielded.OfType<Exception>().ToArray();
      if (exceptions.NotEmpty())
        throw exceptions.Count() > 1 ? new FIFOedException(exceptions) : exceptions.First();

      // This cast only runs when there were no exceptions, so every element is a cell.
      return yielded.Cast<BitUICell>().ToArray();
    }

    /// <summary>
    /// 지정된 비트 데이터에서 새로운 UI 스트립의 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="bit"> 데이터를 지정합니다. </param>
    /// <returns> 목표가 되는 데이터를 변환한 UI 스트립. </returns>
    private static BitUICell<Bit> createBitUICell(Bit bit)
    {
      return new BitUICell<Bit>(source: bit, visibleIfExpr: null, enableIfExpr: null);
    }

    /// <summary>
    /// 지정된 확장된 UI 스트립에서 새로운 UI 스트립의 인스턴스를 생성합니다.
    /// </summary>
    /// <param name="extUIDataItem"> 데이터를 지정합니다. </param>
    /// <returns> 목표가 되는 데이터를 변환한 UI 스트립. </returns>
    /// <exception cref="FormatException"> 데이터의 견본이 되는 비트 정보가 잘못된 경우 발생됩니다. </exception>
    private static BitUICell<BitTuple> createBitUICell(ExtUIDataItem extUIDataItem)
    {
      #region 정적 UI 데이터 -> 비트

      // 자료 항목들은 1차 하위는 비트 그룹과 UI 정보 항목을 낼 수만 있으며 2차 하위는 비트를 지정할 수 있음...
      IEnumerable<ExtUIDataItem> children = extUIDataItem.Children;
      // The first child must name the bit group; an empty result is treated as bad data and raises
      // FormatException.
      Bit[] bits = children.ElementAt(0).ValueToBitGroup();
      if (bits.NullOrEmpty())
        throw Exceptions.New<FormatException>("\"{0}\" bit is not found.", children.ElementAt(0).Value);

      // Only unnamed children after the first are considered, and SingleOrDefault throws if there
      // is more than one.
      string secondKey = children.Skip(1).NoNamed().SingleOrDefault()?.Value.TrimDoubleQutoes();
      var descriptors = children.CreateValueDescriptors();
      BitTuple tuple = new OrderedBitTuple(secondKey, descriptors, OrderedBitTuple.Order.MSBFirst, bits);

      // When the WRITELSBFIRST item is missing, writes go in the default MSB-first order.
      ExtUIDataItem writeLSB = children.Named("WRITELSBFIRST").SingleOrDefault();

      // LSB부터 쓰기 여부는 우선 쓰기 방향을 알려주며 면...
      tuple.ReverseWriting = writeLSB != null && writeLSB.Value.StringToBool(false);

      // 드물게는 다른 방향으로 초기화가 필요할 테니 아래와 같이 코딩함...
      tuple.ReverseResetting = tuple.ReverseWriting;
      // Reading always stays MSB-first, whatever the write direction is, while resetting always
      // follows the write direction.
      tuple.ReverseReading = false;

      #endregion

      // These condition strings are left null when the item is absent, matching the unconditional
      // cells built from Bit.
      string visibleIf = children.ValueOrDefaultOfNamedSingle("VISIBLEIF").TrimDoubleQutoes();
      string enableIf = children.ValueOrDefaultOfNamedSingle("ENABLEIF").TrimDoubleQutoes();

      return new BitUICell<BitTuple>(source: tuple, visibleIfExpr: visibleIf, enableIfExpr: enableIf);
    }

#endregion
  }
}
