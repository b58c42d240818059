/*
 * Defines the contract between the extension server and its clients: property-name constants for
 * change notices, the lifecycle states, and the client and server interfaces.
 */
using System.Collections.Generic;
using System.Drawing;

namespace TelneVo.Extensions
{
    #region Public Constants

    /// <summary>
    /// Enabled, Text and CheckState match tool strip item property names, so the server copies them
    /// by name; ToolTip needs separate handling.
    /// </summary>
    public struct ExtClientMenuItemProperties
    {// public const
        public const string ENABLED = "Enabled";
        public const string TEXT = "Text";
        public const string TOOLTIP = "ToolTip";
        public const string CHECKSTATE = "CheckState";
        public const string SMALLIMAGE = "SmallImage";
        public const string BIGIMAGE = "BigImage";
    }

    #endregion

    #region Public Enumeration Types

    /// <summary>
    /// Moves through Attach, Initialize, Suspend and Resume, then back through Deinitialize.
    /// </summary>
    public enum ExtClientState
    {
        NOT_ATTACHED,
        NOT_INITIALIZED,
        READY,
        SUSPENDED,
    }

    #endregion

    #region Public Interfaces

    public interface IExtClient
    {
        string ID { get; }
        string Version { get; }
        string ButtonName { get; }
        string WindowsTitle { get; }
        IEnumerable<ExtClientButton> Buttons { get; }
        bool NonModal { get; }
        bool HideStatusStrip { get; set; }
        Size DesignedMinSize { get; set; }
        Size DesignedMaxSize { get; set; }
        ExtClientState State { get; set; }
        bool Prereq(string id);
        void Attach(IExtServer server);
        void Initialize();
        void Deinitialize();
        void Suspend();
        void Resume();
    }

    /// <summary>
    /// The only two services that clients get from the server.
    /// </summary>
    public interface IExtServer
    {
        void SetWaitCursor(bool busy);
        void SetStatusMessage(string format, params object[] args);
    }

    #endregion
}
