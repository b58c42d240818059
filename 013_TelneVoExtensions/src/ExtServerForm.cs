/*
 * A form that hosts a list of extension clients. It runs their lifecycle, builds their toolbar,
 * sizes the window from their designed sizes, and shows messages, version and connection text in a
 * status strip. A subclass adds clients with AddClients. AttachClients then moves each client to
 * NOT_INITIALIZED, and GetReadyClients initializes or resumes each one to READY. SuspendClients
 * and DeinitializeClients move clients back, and ResetClients, which also runs on Dispose, empties
 * the list. A client that throws while attaching or getting ready is logged and dropped. Status
 * text goes through GUIThreading.BestInvokeAsync with the strip as target rather than being
 * written to the labels directly.
 */
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Setup;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace TelneVo.Extensions
{
    public partial class ExtServerForm : ExtFormBase, IExtServer
    {
        #region Private Members

        /// <summary>
        /// The list order is the order used for lifecycle calls and toolbar groups; entries are
        /// removed when attaching or readying them fails.
        /// </summary>
        private List<ExtClient> m_Clients = new List<ExtClient>();
        private AlraVio.MaximStatusStrip m_StatusStrip = new AlraVio.MaximStatusStrip();

        #endregion

        #region Protected Properties

        protected IEnumerable<ExtClient> Clients { get { return m_Clients; } }
        protected bool StatusStripVisible { get { return m_StatusStrip.Visible; } set { m_StatusStrip.Visible = value; } }
        /// <summary>
        /// Client area minus Padding. For example, a 1000×600 client area with 10 pixels of padding
        /// on every side gives 980×580. Subclasses may override it.
        /// </summary>
        protected virtual Size RealSizeOfClients { get { return new Size(ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical); } }

        #endregion

        #region Protected Constructors

        /// <summary>
        /// The three status labels start empty and are filled later by OnLoad and the connection
        /// and message handlers.
        /// </summary>
        protected ExtServerForm()
        {
            #region m_StatusStrip
            m_StatusStrip.BackColor = System.Drawing.SystemColors.Control;
            m_StatusStrip.SizingGrip = false;
            m_StatusStrip.TabIndex = 0;

            m_StatusStrip.MessagesLabel.Text = string.Empty;
            m_StatusStrip.VersionInfoLabel.Text = string.Empty;
            m_StatusStrip.ConnectionStatusLabel.Text = string.Empty;

            Controls.Add(m_StatusStrip);
            #endregion
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Turns client-area sizes into whole-window sizes by adding the gap between the window
        /// Size and RealSizeOfClients. For example, with Size 1024×700, a client area of 1000×600
        /// and no designed minimum, the fallback 1008×628 gives a minimum of 1024+8 = 1032 by
        /// 700+28 = 728. That minimum is then raised to any larger existing MinimumSize.
        /// </summary>
        private void detectMinMaxSize()
        {
            Size sizeOfClient = this.RealSizeOfClients;
            //
            Size designedMinSize = this.GetDesignedMinSizeOfClients();
            Size designedMaxSize = this.GetDesignedMaxSizeOfClients();
            //
            // min width, height
            int minWidth;
            int minHeight;
            if (designedMinSize.IsEmpty)
            {
                // An empty designed minimum (both clients' sizes 0, or no clients) falls back to a
                // client area of 1008×628.
                minWidth = Size.Width + (1008 - sizeOfClient.Width);
                minHeight = Size.Height + (628 - sizeOfClient.Height);
            }
            else
            {
                minWidth = Size.Width + (designedMinSize.Width - sizeOfClient.Width);
                minHeight = Size.Height + (designedMinSize.Height - sizeOfClient.Height);
            }

            // considering predefined minimum width, height
            minWidth = Math.Max(minWidth, this.MinimumSize.Width);
            minHeight = Math.Max(minHeight, this.MinimumSize.Height);
            //
            // max width, height
            int maxWidth = (designedMaxSize.Width > 0) ? Size.Width + (designedMaxSize.Width - sizeOfClient.Width) : int.MaxValue;

            // considering detected minimum width
            maxWidth = Math.Max(maxWidth, minWidth);

            // considering the predefined maximum width
            maxWidth = Math.Max(maxWidth, this.MaximumSize.Width);

            // Height is never limited by the clients; starting from int.MaxValue, the Math.Max
            // steps below leave it at int.MaxValue.
            int maxHeight = int.MaxValue;

            // considering detected minimum height
            maxHeight = Math.Max(maxHeight, minHeight);

            // considering the predefined maximum height
            maxHeight = Math.Max(maxHeight, this.MaximumSize.Height);

            // The maximum is assigned before the minimum.
            this.MaximumSize = new Size(maxWidth, maxHeight);
            this.MinimumSize = new Size(minWidth, minHeight);
        }

        private void setStatusVersionInfo(string format, params object[] args)
        {
            // The text is formatted here, on the caller's thread, before being handed to the
            // strip.
            GUIThreading.BestInvokeAsync<string>(m_StatusStrip, doSetStatusVersionInfo, string.Format(format, args));
        }

        private void setStatusConnectionStatus(string format, params object[] args)
        {
            GUIThreading.BestInvokeAsync<string>(m_StatusStrip, doSetStatusConnectionStatus, string.Format(format, args));
        }

        /// <summary>
        /// The do methods are the invoked targets; Refresh repaints the strip right away instead of
        /// waiting for the next paint.
        /// </summary>
        private void doSetStatusMessage(string text)
        {
            m_StatusStrip.MessagesLabel.Text = text;
            m_StatusStrip.Refresh();
        }

        private void doSetStatusVersionInfo(string text)
        {
            m_StatusStrip.VersionInfoLabel.Text = text;
            m_StatusStrip.Refresh();
        }

        private void doSetStatusConnectionStatus(string text)
        {
            m_StatusStrip.ConnectionStatusLabel.Text = text;
            m_StatusStrip.Refresh();
        }

        #endregion

        #region Designer Methods

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExtServerForm));
            //
            SuspendLayout();
            //
            // ExtServerForm
            //
            ClientSize = new System.Drawing.Size(284, 262);
            Name = "ExtServerForm";
            ResumeLayout(false);
        }

        #endregion

        #region Public Methods

        public void AttachClients()
        {
            // Iterates over a copy because a failing client is removed from m_Clients inside the
            // loop, and changing a List while enumerating it directly would throw.
            foreach (ExtClient eachClient in Clients.ToArray())
            {
                try
                {
                    eachClient.Attach(this);
                    // The state advances only after Attach succeeds, so a dropped client never
                    // reaches NOT_INITIALIZED here.
                    eachClient.State = ExtClientState.NOT_INITIALIZED;
                }
                catch (Exception e)
                {
                    AppData.DataLoadLog.ErrorLine(e, "Failed to prepare getting ready for \"{0}\".", eachClient.ID);
                    m_Clients.Remove(eachClient);
                }
            }
        }

        public void GetReadyClients()
        {
            // READY clients are left as they are, NOT_INITIALIZED ones are initialized, and
            // SUSPENDED ones are resumed. Any other state, such as NOT_ATTACHED, throws; the catch
            // logs that and drops the client. A copy is iterated for the same reason as in
            // AttachClients.
            foreach (ExtClient eachClient in Clients.ToArray())
            {
                try
                {
                    Stopwatch sw = Stopwatch.StartNew();
                    if (eachClient.State != ExtClientState.READY)
                    {
                        if (eachClient.State == ExtClientState.NOT_INITIALIZED)
                        {
                            eachClient.Initialize();
                            eachClient.State = ExtClientState.READY;
                        }
                        else if (eachClient.State == ExtClientState.SUSPENDED)
                        {
                            eachClient.Resume();
                            eachClient.State = ExtClientState.READY;
                        }
                        else
                        {
                            throw Exceptions.New<InvalidOperationException>();
                        }
                    }
                    // Logged for every surviving client, including ones already READY, whose
                    // elapsed time is near zero.
                    AppData.DataLoadLog.DebugLine("Client \"{0}\" getting ready time elapsed {1}ms", eachClient.ID, sw.ElapsedMilliseconds);
                }
                catch (Exception e)
                {
                    AppData.DataLoadLog.ErrorLine(e, "Failed to make \"{0}\" ready.", eachClient.ID);
                    m_Clients.Remove(eachClient);
                }
            }
        }

        public void SuspendClients()
        {
            // Stops at the first client that is not READY, so later clients keep their state. For
            // example, states READY, SUSPENDED, READY suspend only the first client. Exceptions
            // are not caught here.
            foreach (ExtClient eachClient in Clients)
            {
                if (eachClient.State != ExtClientState.READY)
                    break;
                eachClient.Suspend();
                eachClient.State = ExtClientState.SUSPENDED;
            }
        }

        public void DeinitializeClients()
        {
            foreach (ExtClient eachClient in Clients)
            {
                // A READY client is suspended first, so deinitialization always starts from
                // SUSPENDED.
                if (eachClient.State == ExtClientState.READY)
                {
                    eachClient.Suspend();
                    eachClient.State = ExtClientState.SUSPENDED;
                }
                //
                if (eachClient.State != ExtClientState.SUSPENDED)
                    break;
                eachClient.Deinitialize();
                eachClient.State = ExtClientState.NOT_INITIALIZED;
            }
        }

        #endregion

        #region Protected Methods

        protected void SendStatusStripToBack()
        {
            m_StatusStrip.SendToBack();
        }

        protected void AddClients(params ExtClient[] clients)
        {
            // Null or empty input throws; duplicates are not checked and are added as they are.
            if (clients.NullOrEmpty())
                throw Exceptions.New<ArgumentException>();

            //
            m_Clients.AddRange(clients);
        }

        protected void ResetClients()
        {
            if (Clients.NullOrEmpty())
                return;

            // Suspend must come before deinitialize, so READY clients pass through SUSPENDED
            // before being cleared.
            SuspendClients();
            DeinitializeClients();

            m_Clients.Clear();
        }

        protected void InstallToolbarIfAvailable(Control parent)
        {
            // Built whole, then attached to the parent only if at least one client contributed an
            // item, so a form without buttons gets no empty toolbar.
            ToolStrip toolstrip = new ToolStrip()
            {
                GripStyle = ToolStripGripStyle.Hidden,
                Dock = DockStyle.Top,
            };
            ToolbarLib.SetupToolbar(toolstrip, this.Clients);
            if (toolstrip.Items.Count > 0)
                parent.Controls.Add(toolstrip);
        }

        protected bool IsStatusStripVisible()
        {
            // With no clients the strip stays visible; otherwise a single client with
            // HideStatusStrip set is enough to hide it.
            if (Clients.NullOrEmpty())
                return true;

            return Clients.All(delegate(ExtClient _client)
            {
                return !_client.HideStatusStrip;
            });
        }

        protected Size GetDesignedMinSizeOfClients()
        {
            if (Clients.NullOrEmpty())
                return Size.Empty;

            // Width and height are maximized separately. For example, clients of 800×600 and
            // 640×700 give 800×700.
            int width = Clients.Max(delegate(ExtClient _client)
            {
                return _client.DesignedMinSize.Width;
            });
            int height = Clients.Max(delegate(ExtClient _client)
            {
                return _client.DesignedMinSize.Height;
            });
            return new Size(width, height);
        }

        /// <summary>
        /// detectMinMaxSize uses only the width of this result; a width of 0 there means no width
        /// limit.
        /// </summary>
        protected Size GetDesignedMaxSizeOfClients()
        {
            if (Clients.NullOrEmpty())
                return Size.Empty;

            int width = Clients.Max(delegate(ExtClient _client)
            {
                return _client.DesignedMaxSize.Width;
            });
            int height = Clients.Max(delegate(ExtClient _client)
            {
                return _client.DesignedMaxSize.Height;
            });
            return new Size(width, height);
        }

        #endregion

        #region Override Methods

        protected override void OnLoad(EventArgs e)
        {
            // Layout stays suspended across the base load and the size changes, then resumes with
            // one PerformLayout.
            SuspendLayout();
            base.OnLoad(e);

            detectMinMaxSize();
            //
            if (UserConfigs.ExecParams.CmodToolMode)
            {
                setStatusVersionInfo("{0} Ver. {1}", AppData.DisplayName, AppData.DisplayVersion);
            }
            else if (ProgramData.Header != null && ProgramData.Header.MaximProductName.IsMeaningful())
            {
                setStatusVersionInfo("{0} EV Kit", ProgramData.Header.MaximProductName);
            }
            else
            {
                setStatusVersionInfo("GUI Ver. {0}", AppData.DisplayVersion);
            }

            ResumeLayout(false);
            PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clients are reset only on the managed-dispose path.
                ResetClients();
            }
            //
            base.Dispose(disposing);
        }

        public override void SetWaitCursor(bool busy)
        {
            base.SetWaitCursor(busy);
        }

        protected override void HandleCmodCommConnected()
        {
            base.HandleCmodCommConnected();
            //
            setStatusConnectionStatus("Connected");
        }

        protected override void HandleCmodCommDisconnected()
        {
            base.HandleCmodCommDisconnected();
            //
            setStatusConnectionStatus("Not Connected");
        }

        #endregion

        #region IExtServer Implementations

        /// <summary>
        /// The IExtServer entry that clients use to post messages; formatting happens before the
        /// call is handed to the status strip.
        /// </summary>
        public virtual void SetStatusMessage(string format, params object[] args)
        {
            GUIThreading.BestInvokeAsync<string>(m_StatusStrip, doSetStatusMessage, string.Format(format, args));
        }

        #endregion
    }
}
