/*
 * Base form that tracks the Cmod device connection and a wait-cursor busy flag. Connection events
 * from CmodComm are queued onto the form through GUIThreading and routed to three overridable
 * Handle methods. OnLoad calls one of these once, so a subclass starts in step with the current
 * connection. SetWaitCursor feeds a BoolCounter whose StatusChanged event switches the form's
 * cursor.
 */
using System;
using System.Windows.Forms;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.User;
using TelneVo.Data;
using TelneVo.Cmod;
using TelneVo.Setup;

namespace TelneVo.Extensions {
  public class ExtFormBase : TelneVoFormBase {
    protected UserConfigCollection UserConfigs { get { return AppData.UserConfigs; } }
    protected ProgramData ProgramData { get { return AppData.ProgramData; } }
    protected bool IsCmodConnected { get { return AppData.IsCmodConnected; } }
    protected CmodComm CmodComm { get { return AppData.CmodComm; } }

    private readonly BoolCounter m_BusyCount = new BoolCounter(null, null);

    /* Constructors
     */
    protected ExtFormBase() {
      /* Cmod Events
       */
      m_BusyCount.StatusChanged += onBusyCountBoolValueChanged;
      // Device events are only hooked outside the designer, so designer instances never subscribe
      // to CmodComm; the handlers are unsubscribed when the form is disposed.
      if(!DesignMode) {
        CmodComm.Connected	+= onCmodCommConnected;
        CmodComm.Disconnected	+= onCmodCommDisconnected;
        CmodComm.Disconnecting	+= onCmodCommDisconnecting;
      }
    }
    protected override void Dispose(bool disposing) {
      if(disposing) {
        CmodComm.Connected	-= onCmodCommConnected;
        CmodComm.Disconnected	-= onCmodCommDisconnected;
        CmodComm.Disconnecting	-= onCmodCommDisconnecting;
      }
      base.Dispose(disposing);
    }
    private void onCmodCommConnected(object sender, object e) {
      // Each handler only queues its Handle method through GUIThreading.BestInvokeAsync with the
      // form as target, so subclass overrides do not run inside the CmodComm callback itself.
      GUIThreading.BestInvokeAsync(this, HandleCmodCommConnected);
    }
    private void onCmodCommDisconnected(object sender, object e) {
      GUIThreading.BestInvokeAsync(this, HandleCmodCommDisconnected);
    }
    private void onCmodCommDisconnecting(object sender, object e) {
      GUIThreading.BestInvokeAsync(this, HandleCmodCommDisconnecting);
    }
    ~ExtFormBase() {
      while(m_BusyCount.BoolValue) SetWaitCursor(false);
    }

    /* Overrides
     */
    public virtual void SetWaitCursor(bool busy) {
      // The cursor is not set here; it changes in onBusyCountBoolValueChanged when the BoolCounter
      // raises StatusChanged.
      m_BusyCount.BoolValue = busy;
    }
    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      // Runs after base.OnLoad, so the initial Connected or Disconnected handler sees a loaded
      // form; Disconnecting is never called from here.
      if(IsCmodConnected)
        HandleCmodCommConnected();
      else
        HandleCmodCommDisconnected();
    }

    protected virtual void HandleCmodCommConnected() { /* NOP */ }
    protected virtual void HandleCmodCommDisconnected() { /* NOP */ }
    protected virtual void HandleCmodCommDisconnecting() { /* NOP */ }

    private void onBusyCountBoolValueChanged(object sender, EventArgs e) {
      Cursor = m_BusyCount.BoolValue ? Cursors.WaitCursor : Cursors.Default;
    }
  }
}
