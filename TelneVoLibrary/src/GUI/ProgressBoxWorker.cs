using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelneVo.Library.GUI
{
	/// <summary>
	/// Runs DoWork on a background thread behind a modal progress box over the owner form.
	/// RunWorkerSync returns when the work has ended; an exception of the work is left in Error.
	/// The work reports with UpdateProgress and CompleteProgress and, when Cancellable, stops
	/// early once CancellationPending turns true (the box's Cancel button).
	/// </summary>
	public class ProgressBoxWorker
	{
		#region Properties
		/// <summary>
		/// Raised on the worker thread, with this worker as the sender.
		/// </summary>
		public event EventHandler DoWork;

		public string Caption { get; set; }
		public string Message { get; set; }
		public string ProgressDetails { get; set; }
		public bool Cancellable { get; set; }
		public object UserData { get; set; }

		public Exception Error { get; private set; }
		public bool CancellationPending { get { return this.m_Worker.CancellationPending; } }

		readonly Form m_Owner;
		readonly BackgroundWorker m_Worker = new BackgroundWorker();
		int m_Minimum, m_Maximum = 100, m_Step = 1;
		bool m_BlockStyle;

		Form m_Box;
		Label m_DetailsLabel;
		ProgressBar m_ProgressBar;
		Button m_CancelButton;
		#endregion



		#region Constructor
		public ProgressBoxWorker(Form owner)
		{
			this.m_Owner = owner;
			this.m_Worker.WorkerReportsProgress = true;
			this.m_Worker.WorkerSupportsCancellation = true;
			this.m_Worker.DoWork += (_sender, _e) => this.DoWork.SafeInvoke(this);
			this.m_Worker.ProgressChanged += this.onWorkerProgressChanged;
			this.m_Worker.RunWorkerCompleted += this.onWorkerCompleted;
		}
		#endregion



		#region Public methods
		/// <summary>
		/// Shows the progress as a bar of blocks from 0 to 100 percent (otherwise the bar only
		/// runs to say that work goes on).
		/// </summary>
		public void SetProgressBarBlockStyle()
		{
			this.SetProgressBarBlockStyle(0, 100, 1);
		}

		public void SetProgressBarBlockStyle(int minimum, int maximum, int step)
		{
			this.m_BlockStyle	= true;
			this.m_Minimum		= minimum;
			this.m_Maximum		= maximum;
			this.m_Step			= step;
		}

		/// <summary>
		/// Shows the box, runs the work and returns once it has ended and the box is closed.
		/// </summary>
		public void RunWorkerSync()
		{
			this.Error = null;
			using (this.m_Box = this.createBox())
			{
				this.m_Box.Shown += (_sender, _e) => this.m_Worker.RunWorkerAsync();
				this.m_Box.ShowDialog(this.m_Owner);
			}
			this.m_Box = null;
		}

		/// <summary>
		/// May be called from the work: moves the bar to progress and shows the details text.
		/// </summary>
		public void UpdateProgress(int progress, string details)
		{
			this.m_Worker.ReportProgress(progress, details);
		}

		public void CompleteProgress(string details)
		{
			this.m_Worker.ReportProgress(this.m_Maximum, details);
		}
		#endregion



		#region Private methods
		private Form createBox()
		{
			Form box = new Form()
			{
				Text				= this.Caption,
				FormBorderStyle		= FormBorderStyle.FixedDialog,
				ControlBox			= false,
				MinimizeBox			= false,
				MaximizeBox			= false,
				ShowInTaskbar		= false,
				StartPosition		= (this.m_Owner != null) ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen,
				ClientSize			= new Size(380, 120),
			};

			Label messageLabel = new Label()
			{
				Text				= this.Message,
				AutoEllipsis		= true,
				Bounds				= new Rectangle(12, 10, 356, 20),
			};
			this.m_ProgressBar = new ProgressBar()
			{
				Style				= this.m_BlockStyle ? ProgressBarStyle.Blocks : ProgressBarStyle.Marquee,
				Minimum				= this.m_Minimum,
				Maximum				= this.m_Maximum,
				Step				= this.m_Step,
				Bounds				= new Rectangle(12, 34, 356, 20),
			};
			this.m_DetailsLabel = new Label()
			{
				Text				= this.ProgressDetails,
				AutoEllipsis		= true,
				Bounds				= new Rectangle(12, 58, 356, 20),
			};
			this.m_CancelButton = new Button()
			{
				Text				= "Cancel",
				Visible				= this.Cancellable,
				Bounds				= new Rectangle(293, 86, 75, 25),
			};
			this.m_CancelButton.Click += (_sender, _e) =>
			{
				this.m_Worker.CancelAsync();
				this.m_CancelButton.Enabled = false;
				this.m_DetailsLabel.Text = "Cancelling ...";
			};

			box.Controls.AddRange(new Control[] { messageLabel, this.m_ProgressBar, this.m_DetailsLabel, this.m_CancelButton });
			// The box closes only when the work has ended.
			box.FormClosing += (_sender, _e) => _e.Cancel = this.m_Worker.IsBusy;
			return box;
		}

		private void onWorkerProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (this.m_Box == null)
				return;

			this.m_ProgressBar.Value = Math.Max(this.m_Minimum, Math.Min(this.m_Maximum, e.ProgressPercentage));
			string details = e.UserState as string;
			if (details != null && !this.m_Worker.CancellationPending)
			{
				this.ProgressDetails = details;
				this.m_DetailsLabel.Text = details;
			}
		}

		private void onWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.Error = e.Error;
			if (this.m_Box != null)
				this.m_Box.Close();
		}
		#endregion
	}
}
