/*
 * Base class for hosted extension pages: a user control that reports its identity, titles, toolbar
 * buttons and sub-pages to a server through virtual members that subclasses override. Sub-pages
 * are the tabs of the tab control a subclass returns from TabControlOfSubPages, and their keys are
 * the tab texts. SelectedSubPageChanged fires only after the subclass passes that control to
 * AddSelectedSubPageChangedListener. State starts as NOT_ATTACHED, and Attach rejects any other
 * state.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Data;
using AlraVio;

namespace TelneVo.Extensions {
  public class ExtClient : ExtUserControlBase, IExtClient, IPage {
    /* Events
     */
    public event EventHandler SelectedSubPageChanged;

    /* Properties - Abstract
     */
    protected virtual MaximTabControl TabControlOfSubPages { get { return null; } }
    [Browsable(false)]
    public virtual string ID { get { return null; } }
    [Browsable(false)]
    public virtual string Version { get { return null; } }
    [Browsable(false)]
    public virtual string ButtonName { get { return ID; } }
    [Browsable(false)]
    public virtual string WindowsTitle { get { return ButtonName; } }
    [Category("Layout"), DefaultValue(false)]
    public bool HideStatusStrip { get; set; }
    [Category("Layout")]
    public Size DesignedMinSize { get; set; }
    [Category("Layout")]
    public Size DesignedMaxSize { get; set; }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ExtClientState State { get; set; }

    [Browsable(false)]
    public virtual IEnumerable<ExtClientButton> Buttons { get {return Enumerable.Empty<ExtClientButton>();} }
    [Browsable(false)]
    public virtual bool NonModal { get {return false;} }
    /* ------------------------------------------------------------ */
    [Browsable(false)]
    public System.Windows.Forms.Control PageControl { get { return this; } }
    [Browsable(false)]
    public virtual string PageTitle {
      // The title is ButtonName after InlineFunction.SubstituteGEnvs has rewritten it in place
      // through the ref argument.
      get {
        string _title = ButtonName;
        InlineFunction.SubstituteGEnvs(ref _title);
        return _title;
      }
    }

    [Browsable(false)]
    public virtual IEnumerable<string> SubPageKeys {
      get {
        // With no sub-page tab control an empty array is returned rather than null, so callers can
        // enumerate the result without a check.
        if(TabControlOfSubPages == null) return new string[0];
        return from _tabPage in TabControlOfSubPages.TabPages.Cast<TabPage>() select _tabPage.Text;
      }
    }
    [Browsable(false)]
    public virtual string SelectedSubPageKey {
      get {
        if(TabControlOfSubPages == null || TabControlOfSubPages.SelectedTab == null) return null;
        return TabControlOfSubPages.SelectedTab.Text;
      }
    }

    /* Constructors
     */
    protected ExtClient() {
      State = ExtClientState.NOT_ATTACHED;
    }

    /* Abstract Functions
     */
    public virtual bool Prereq(string id) { return true; }
    public void Attach(IExtServer server) {
      // Throws InvalidOperationException whenever State is anything other than NOT_ATTACHED.
      if(State != ExtClientState.NOT_ATTACHED) throw Exceptions.New<InvalidOperationException>();
    }
    public virtual void Initialize() {}
    public virtual void Deinitialize() {}
    public virtual void Suspend() {}
    public virtual void Resume() {}

    /* Conditional Interface Functions
     */
    public virtual void SelectSubPage(string key) {
      if(TabControlOfSubPages == null) return;
      // Selects the first tab whose Text equals key exactly. When tab texts repeat, later tabs are
      // never reached, and an unmatched or null key leaves the selection unchanged.
      foreach(TabPage _tabPage in TabControlOfSubPages.TabPages) {
        if(_tabPage.Text == key) {
          TabControlOfSubPages.SelectedTab = _tabPage; break;
        }
      }
    }

    /* Functions
     */
    protected void AddSelectedSubPageChangedListener(TabControl tabControl) {
      if(tabControl != null) tabControl.SelectedIndexChanged += onTabControlOfSubPagesSelectedIndexChanged;
    }

    /* Event Handlers
     */
    private void onTabControlOfSubPagesSelectedIndexChanged(object sender, EventArgs e) {
      // Raised with this control as sender, not the tab control, so listeners receive the page
      // itself.
      ThreadTool.SafeInvoke(SelectedSubPageChanged, this);
    }
  }
}
