/*
 * Builds a tool strip from the buttons that extension clients declare, then keeps each tool strip
 * item in step with the client object it was built from. The public SetupToolbar walks the clients
 * in order; for each one, the private overload turns every button into a separator, a plain button
 * or a drop-down button with menu entries. Each created item keeps its client object in Tag, and
 * the client object keeps the item in ServerData. Clicks travel from Tag to PerformClick, and
 * client PropertyChanged events travel through ServerData to copy new values onto the item. All
 * members are static, so that two-way link is the only state involved.
 */
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Setup;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace TelneVo.Extensions
{
    partial class ExtServerForm
    {
        #region Private Sub Classes

        protected class ToolbarLib
        {// common stuff to setup toolbar

            #region Private Event Handling Methods for ToolStrip Objects

            private static void OnToolStripButtonClick(object sender, EventArgs e)
            {
                // Tag was set to the client object when the item was built, so the click is
                // forwarded to that object's own PerformClick.
                ExtClientMenuItem extClientMenuItem = (ExtClientMenuItem)((ToolStripItem)sender).Tag;
                extClientMenuItem.PerformClick();
            }

            private static void OnToolStripButtonDropDownOpening(object sender, EventArgs e)
            {
                // Runs before the drop-down list is displayed, so every menu entry of the button
                // is notified while its items are still hidden.
                ExtClientButton extClientButton = (ExtClientButton)((ToolStripItem)sender).Tag;
                foreach (ExtClientMenu eachExtClientMenu in extClientButton.MenuItems)
                {
                    eachExtClientMenu.NotifyOpening();
                }
            }

            /// <summary>
            /// Menu entries keep their client object in Tag exactly as buttons do, so they share
            /// the button click path.
            /// </summary>
            private static void OnToolStripMenuItemClick(object sender, EventArgs e)
            {
                OnToolStripButtonClick(sender, e);
            }

            #endregion

            #region Private Event Handling Methods for ExtClientMenuItem Objects

            private static void OnExtClientMenuItemPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                ExtClientMenuItem extClientMenuItem = (ExtClientMenuItem)sender;
                // ServerData holds the tool strip item that the Add methods linked to this client
                // object; an entry that became a separator has no such link.
                ToolStripItem toolStripItem = (ToolStripItem)extClientMenuItem.ServerData;

                // Shared across loop passes and filled through the ref argument each time a
                // property is read.
                object value = null;
                // PropertyName may name several properties separated by commas, for example
                // "Enabled,Text", and each one is applied in turn.
                foreach (string eachPropertyName in e.PropertyName.SplitByComma(false))
                {
                    // Handled by hand because the item's property is called ToolTipText, not
                    // ToolTip, so copying by matching name would not reach it.
                    if (eachPropertyName == ExtClientMenuItemProperties.TOOLTIP)
                    {
                        toolStripItem.ToolTipText = extClientMenuItem.ToolTip;
                    }
                    else if (TypeTool.ReadPublicProperty(extClientMenuItem, eachPropertyName, ref value))
                    {
                        // Any other name is copied to the item's property of the same name; when
                        // ReadPublicProperty returns false, that name is skipped.
                        TypeTool.WritePublicProperty(toolStripItem, eachPropertyName, value);
                    }
                }
            }

            #endregion

            #region Private Methods

            private static void AddToolStripSeparator(ToolStrip toolstrip)
            {
                ToolStripSeparator toolStripSeparator = new ToolStripSeparator();
                toolstrip.Items.Add(toolStripSeparator);
                // Uses the same 2,4,2,4 margin as the buttons so separators line up with them
                // vertically.
                toolStripSeparator.Margin = new Padding(2, 4, 2, 4);
            }

            /// <summary>
            /// Used for a client button with no menu entries; the button and the client object are
            /// linked both ways, and later property changes reach the button through the shared
            /// handler.
            /// </summary>
            private static void AddToolStripButton(ToolStrip toolstrip, ExtClientButton extClientButton)
            {
                ToolStripButton toolStripButton = new ToolStripButton();
                toolstrip.Items.Add(toolStripButton);
                extClientButton.ServerData = toolStripButton;
                extClientButton.PropertyChanged += new PropertyChangedEventHandler(OnExtClientMenuItemPropertyChanged);

                toolStripButton.Enabled = extClientButton.Enabled;
                toolStripButton.Text = extClientButton.Text;
                // Turned off so the tool tip shows the client's ToolTip text instead of one
                // derived from the button text.
                toolStripButton.AutoToolTip = false;
                toolStripButton.ToolTipText = extClientButton.ToolTip;
                toolStripButton.Margin = new Padding(2, 4, 2, 4);
                toolStripButton.Tag = extClientButton;
                toolStripButton.Click += new EventHandler(OnToolStripButtonClick);
            }

            /// <summary>
            /// The drop-down shows no image margin, and it shows a check margin only if at least
            /// one entry has CheckBox set. Entries whose text is not meaningful become separators.
            /// </summary>
            private static void AddToolStripDropDownButton(ToolStrip toolstrip, ExtClientButton extClientButton)
            {
                ToolStripDropDownButton toolStripDropDownButton = new ToolStripDropDownButton();
                toolstrip.Items.Add(toolStripDropDownButton);
                extClientButton.ServerData = toolStripDropDownButton;
                extClientButton.PropertyChanged += new PropertyChangedEventHandler(OnExtClientMenuItemPropertyChanged);

                toolStripDropDownButton.Enabled = extClientButton.Enabled;
                toolStripDropDownButton.Text = extClientButton.Text;
                toolStripDropDownButton.AutoToolTip = false;
                toolStripDropDownButton.ToolTipText = extClientButton.ToolTip;
                toolStripDropDownButton.Margin = new Padding(2, 4, 2, 4);
                toolStripDropDownButton.Tag = extClientButton;
                toolStripDropDownButton.DropDownOpening += new EventHandler(OnToolStripButtonDropDownOpening);

                ((ToolStripDropDownMenu)toolStripDropDownButton.DropDown).ShowImageMargin = false;
                ((ToolStripDropDownMenu)toolStripDropDownButton.DropDown).ShowCheckMargin = extClientButton.MenuItems.Any(delegate(ExtClientMenu _extClientMenu)
                {
                    return _extClientMenu.CheckBox;
                });
                foreach (ExtClientMenu eachExtClientMenu in extClientButton.MenuItems)
                {
                    // A blank-text entry becomes a plain separator with no ServerData or handler,
                    // so later property changes on it do not reach the menu.
                    if (eachExtClientMenu.Text.IsNotMeaningful())
                    {
                        toolStripDropDownButton.DropDownItems.Add(new ToolStripSeparator());
                        continue;
                    }

                    ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
                    toolStripDropDownButton.DropDownItems.Add(toolStripMenuItem);
                    eachExtClientMenu.ServerData = toolStripMenuItem;
                    eachExtClientMenu.PropertyChanged += new PropertyChangedEventHandler(OnExtClientMenuItemPropertyChanged);

                    toolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
                    toolStripMenuItem.Enabled = eachExtClientMenu.Enabled;
                    toolStripMenuItem.Text = eachExtClientMenu.Text;
                    toolStripMenuItem.AutoToolTip = false;
                    toolStripMenuItem.ToolTipText = eachExtClientMenu.ToolTip;
                    // Clicking never toggles the check by itself; the shown mark follows the
                    // client's CheckState, both here and through property-change updates.
                    toolStripMenuItem.CheckOnClick = false;
                    toolStripMenuItem.CheckState = eachExtClientMenu.CheckState;
                    toolStripMenuItem.Tag = eachExtClientMenu;
                    toolStripMenuItem.Click += new EventHandler(OnToolStripMenuItemClick);
                }
            }

            /// <summary>
            /// Adds one client's buttons, separated from earlier clients' buttons by a separator.
            /// </summary>
            private static void SetupToolbar(ToolStrip toolstrip, ExtClient extClient)
            {
                // A client with null or no buttons adds nothing, not even a separator.
                if (extClient.Buttons.NullOrEmpty())
                    return;

                // A separator is added only when items already exist, so the strip never starts
                // with one. For example, clients A (two buttons), B (none) and C (one button) give
                // A1 A2 | C1.
                if (toolstrip.Items.Count > 0)
                    AddToolStripSeparator(toolstrip);

                foreach (ExtClientButton extClientButton in extClient.Buttons)
                {
                    // A button with blank text stands for a separator.
                    if (extClientButton.Text.IsNotMeaningful())
                    {
                        AddToolStripSeparator(toolstrip);
                        continue;
                    }

                    // Menu entries decide the item kind: none gives a plain button, one or more
                    // give a drop-down button.
                    if (extClientButton.MenuItems.Count <= 0)
                    {
                        AddToolStripButton(toolstrip, extClientButton);
                        continue;
                    }

                    AddToolStripDropDownButton(toolstrip, extClientButton);
                    continue;
                }
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// The order of the clients in the sequence sets the left-to-right order of their
            /// groups on the strip.
            /// </summary>
            public static void SetupToolbar(ToolStrip toolstrip, IEnumerable<ExtClient> extClients)
            {
                foreach (ExtClient eachExtClient in extClients)
                {
                    SetupToolbar(toolstrip, eachExtClient);
                }
            }

            #endregion
        }

        #endregion
    }
}
