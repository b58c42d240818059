/*
 * Base user control for extension pages that follows the Cmod device connection and forwards busy
 * and status requests to its hosting form. Outside design time it subscribes to CmodComm's
 * connection events, queues them to overridable Handle methods, and unsubscribes in its own
 * Disposed handler. OnLoad seeds the state with one Connected or Disconnected call. Server is the
 * parent form cast to IExtServer, and the server helpers do nothing when that cast yields null.
 */
using System;
using System.ComponentModel;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Data;
using TelneVo.Cmod;
using TelneVo.User;
using TelneVo.Setup;

namespace TelneVo.Extensions {
  [ToolboxItem(false)]
  public class ExtUserControlBase : TelneVoUserControlBase {
    /// <summary>
    /// DesignMode stays false until the control is sited, so the LicenseManager usage mode is also
    /// checked to catch constructors run by the designer.
    /// </summary>
    private bool DesignTime { get { return DesignMode || LicenseManager.UsageMode == LicenseUsageMode.Designtime; } }
    protected UserConfigCollection UserConfigs { get { return AppData.UserConfigs; } }
    protected ProgramData ProgramData { get { return AppData.ProgramData; } }
    protected bool IsCmodConnected { get { return AppData.IsCmodConnected; } }
    protected CmodComm CmodComm { get { return AppData.CmodComm; } }
    protected event EventHandler<CmodCommGPIOStatusChangedEventArgs> CmodCommGPIOStatusChanged {
      // Add and remove go straight to CmodComm.GPIOStatusChanged, so a subscriber's handler stays
      // attached to CmodComm until it is removed through this event.
      add { if(!DesignTime) CmodComm.GPIOStatusChanged += value; }
      remove { if (!DesignTime) CmodComm.GPIOStatusChanged -= value; }
    }

    [Browsable(false)]
    public IExtServer Server { get { return ParentForm as IExtServer; } }

    /* Constructors
     */
    protected ExtUserControlBase() {
      /* Cmod Events
       */
      if(!DesignTime) {
        CmodComm.Connected	+= onCmodCommConnected;
        CmodComm.Disconnected	+= onCmodCommDisconnected;
        CmodComm.Disconnecting	+= onCmodCommDisconnecting;
        Disposed	+= onDisposed;
      }
    }

    /* Overrides
     */
    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      if(!DesignTime) {
        if(AppData.IsCmodConnected)
          HandleCmodCommConnected();
        else
          HandleCmodCommDisconnected();
      }
    }

    protected virtual void HandleCmodCommConnected() { /* NOP */ }
    protected virtual void HandleCmodCommDisconnected() { /* NOP */ }
    protected virtual void HandleCmodCommDisconnecting() { /* NOP */ }

    /* Functions
     */
    protected DisposableFlag GetServerBusyOneTimeFlag() {
      // Turns the server wait cursor on now. The returned flag carries
      // onServerBusyOneTimeFlagDisposed, which casts its Owner back to this control and turns the
      // cursor off again.
      SetServerWaitCursor(true);
      return new DisposableFlag(this, null, onServerBusyOneTimeFlagDisposed);
    }
    protected void SetServerWaitCursor(bool busy) {
      if(Server != null) Server.SetWaitCursor(busy);
    }
    protected void SetServerStatusMessage(string format, params object[] args) {
      // Messages are dropped while the control is hidden, so only a visible page updates the
      // server's status.
      if(Server != null && Visible) Server.SetStatusMessage(format, args);
    }
    protected void ClearServerStatusMessage() { SetServerStatusMessage(""); }

    /* Event Handlers
     */
    private void onCmodCommConnected(object sender, EventArgs e) { GUIThreading.BestInvokeAsync(this, HandleCmodCommConnected); }
    private void onCmodCommDisconnected(object sender, EventArgs e) { GUIThreading.BestInvokeAsync(this, HandleCmodCommDisconnected); }
    private void onCmodCommDisconnecting(object sender, EventArgs e) { GUIThreading.BestInvokeAsync(this, HandleCmodCommDisconnecting); }
    private void onDisposed(object sender, EventArgs e) {
      CmodComm.Connected	-= onCmodCommConnected;
      CmodComm.Disconnected	-= onCmodCommDisconnected;
      CmodComm.Disconnecting	-= onCmodCommDisconnecting;
    }
    private static void onServerBusyOneTimeFlagDisposed(object sender, EventArgs e) {
      ((ExtUserControlBase)((DisposableFlag)sender).Owner).SetServerWaitCursor(false);
    }
  }
}
