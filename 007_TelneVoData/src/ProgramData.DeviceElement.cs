/*
 * Base of slaves, registers and bits: a name, descriptions, visibility and identifiers, plus
 * connection state read from the current communication link. FullID serves both as ToString and as
 * the first line of the tip text. The connection-change hook does nothing here; Register and Slave
 * override it to react and pass the change down to their children.
 */
using System;
using System.Linq;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    public partial class ProgramData
    {
        public abstract class DeviceElement : IIdentifiable, INameable, ITipTextable, IHideable
        {
            #region Instance Property

            public abstract string Description
            {
                get;
                set;
            }

            public abstract string LongDescription
            {
                get;
                set;
            }

            /// <summary>
            /// Global state: all elements report the same connection status, taken from
            /// CmodComm.Current.
            /// </summary>
            public bool Online
            {
                get
                {
                    return CmodComm.Current.IsConnected;
                }
            }

            /// <summary>
            /// DateTime.MinValue while offline; otherwise the time the current connection was made.
            /// </summary>
            public DateTime OnlineTimeStamp
            {
                get
                {
                    if (!Online)
                    {
                        return DateTime.MinValue;
                    }

                    return CmodComm.Current.ConnectionTimeStamp;
                }
            }

            public string Name
            {
                get;
                set;
            }

            public virtual string FullName
            {
                get
                {
                    return Name;
                }
            }

            public virtual string ID
            {
                get
                {
                    return Name;
                }
            }

            public virtual string FullID
            {
                get
                {
                    return ID;
                }
            }

            /// <summary>
            /// Without a meaningful long description, the tip is just FullID.
            /// </summary>
            public string TipText
            {
                get
                {
                    if (LongDescription.IsNotMeaningful())
                    {
                        return FullID;
                    }

                    return string.Concat(
                        FullID,
                        Environment.NewLine,
                        LongDescription);
                }
            }

            public abstract bool Secret
            {
                get;
            }
            #endregion Instance Property


            #region Instance Method

            public virtual void HandleCmodCommConnectionStatusChanged(CmodComm cmodcomm)
            {
            }

            public override string ToString()
            {
                return FullID;
            }
            #endregion Instance Method
        }
    }
}
