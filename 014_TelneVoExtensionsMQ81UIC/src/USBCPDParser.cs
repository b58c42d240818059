/*
 * Decodes responses to swap and VDM Discover requests carried by UIC opcodes, turning result and
 * command-type bit fields either into IOExceptions or into values handed to a callback. Both
 * static methods read named bit fields from the opcode's first response layout through
 * InterpretBitValFromArgVals over the raw argument values. Swap parsing only checks a result code.
 * Discover parsing checks the result, then the command type, then reads data objects from the
 * following response layouts, drops the VDM header and formats the rest according to the opcode.
 */
using TelneVo.Extensions.UIC_MICOM;
using TelneVo.Library;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TelneVo.Extensions.MQ81_UIC
{
    class USBCPDParser
    {
        public const int OpCodeDRSwap = 0x35;
        public const int OpCodePRSwap = 0x36;
        public const int OpCodeVCONNSwap = 0x37;
        public const int OpCodeVDMDiscoverID = 0x41;
        public const int OpCodeVDMDiscoverSVIDs = 0x43;
        public const int OpCodeVDMDiscoverModes = 0x45;
        
        /// <summary>
        /// Field names read from successive response layouts for each discover opcode; once the
        /// last name is reached it is reused for every further object, so Discover SVIDs with three
        /// objects reads VDMHeader, SVID, SVID.
        /// </summary>
        private static Dictionary<int, string[]> s_VDMDiscoverDataObjNames = new Dictionary<int, string[]>()
        {
            { OpCodeVDMDiscoverID, new string[]{ "VDMHeader", "IDHeader", "CertStatVDO", "ProductVDO", "ProductTypeVDO"} },
            { OpCodeVDMDiscoverSVIDs, new string[]{ "VDMHeader", "SVID"} },
            { OpCodeVDMDiscoverModes, new string[]{ "VDMHeader", "MODE"} },
        };
        
        /// <summary>
        /// Because string[] converts to object[], the SVID and mode arrays passed below arrive as
        /// parsedObjs itself, one string per element, not as a single nested array.
        /// </summary>
        public delegate void ParseRespCallback(UICOpCode uicOpCode, params object[] parsedObjs);

        public enum DataRole { UFP, DFP };

        public enum SOPs { SOP, SOP_P, SOP_PP };

        /// <summary>
        /// Result 0 (deferred) and 2 (rejected) throw; 1 and every other value count as success and
        /// invoke the callback with no parsed objects.
        /// </summary>
        public static void ParseSwapResp(UICOpCode uicOpCode, int[] respArgVals, ParseRespCallback parseRespCallback)
        {
            switch ((int)UICOpCode.InterpretBitValFromArgVals(uicOpCode.Resps.ElementAt(0)["Result"], respArgVals))
            {
                case 0: throw Exceptions.New<IOException>("Request was deferred.");
                case 2: throw Exceptions.New<IOException>("Request was rejected from port partner.");
                case 1:
                default:
                    parseRespCallback?.Invoke(uicOpCode);
                    break;
            }
        }

        /// <summary>
        /// myDataRole is our own role and is flipped to get the partner's; any reqSOP other than
        /// SOP switches Discover ID decoding to cable plug product types.
        /// </summary>
        public static void ParseVDMDiscoverResp(UICOpCode uicOpCode, int[] respArgVals, DataRole myDataRole, SOPs reqSOP, ParseRespCallback parseRespCallback)
        {
            UICOpCodeArgBitInfo argBitInfoResult = uicOpCode.Resps.ElementAt(0)["Result"];
            UICOpCodeArgBitInfo argBitInfoCMDType = uicOpCode.Resps.ElementAt(0)["CMDType"];
            UICOpCodeArgBitInfo argBitInfoNoDataObj = uicOpCode.Resps.ElementAt(0)["NoDataObj"];
            int result = (int)UICOpCode.InterpretBitValFromArgVals(argBitInfoResult, respArgVals);
            // Only result 0 continues; 7 gets its own message, any other nonzero value is reported
            // by number.
            if (result != 0)
            {
                if (result == 7) throw Exceptions.New<IOException>("Port partner not responding.");
                else throw Exceptions.New<IOException>("Unexpected result ({0}) received.", result);
            }

            int cmdType = (int)UICOpCode.InterpretBitValFromArgVals(argBitInfoCMDType, respArgVals);
            // Only command type 1 parses data; 2 and 3 throw here, and 0 or anything above 3 falls
            // through to the error at the end.
            switch (cmdType)
            {
                case 2: throw Exceptions.New<IOException>("Port partner sent NACK.");
                case 3: throw Exceptions.New<IOException>("Port partner sent BUSY.");
                case 1:
                    int noDataObj = (int)UICOpCode.InterpretBitValFromArgVals(argBitInfoNoDataObj, respArgVals);
                    // The dictionary indexer throws KeyNotFoundException for an opcode missing
                    // from the name table, so only the three discover opcodes get past this line.
                    var dataObjNames = s_VDMDiscoverDataObjNames[uicOpCode.OpCode];
                    int iOpCodeResp = 1, iDataObjName = 0;
                    List<int> dataObjs = new List<int>();
                    // The object count becomes a bit budget and each field read subtracts its own
                    // BitLength; with 3 objects the budget is 96, so three 32-bit fields from
                    // layouts 1 to 3 use it up.
                    noDataObj *= 32;
                    while (noDataObj > 0)
                    {
                        // Stops early when the opcode defines fewer response layouts than the
                        // count asks for.
                        if (iOpCodeResp >= uicOpCode.Resps.SafeCount()) break;
                        var argBitInfoDataObj = uicOpCode.Resps.ElementAt(iOpCodeResp++)[dataObjNames[iDataObjName]];
                        int dataObj = (int)UICOpCode.InterpretBitValFromArgVals(argBitInfoDataObj, respArgVals);
                        dataObjs.Add(dataObj);

                        if (iDataObjName < dataObjNames.Length - 1) iDataObjName++;
                        noDataObj -= argBitInfoDataObj.BitLength;
                    }
                    if (dataObjs.NullOrEmpty()) throw Exceptions.New<IOException>("No data object received.");
                    // The first object read is always the VDM header; an SVID or mode response
                    // holding only the header leaves an empty list and the callback gets no
                    // values.
                    dataObjs.RemoveAt(0); // remove VDM Header

                    switch (uicOpCode.OpCode)
                    {
                        case OpCodeVDMDiscoverID:
                            // Index 0 is the ID header and index 2 the product object, so at least
                            // three objects must remain after the header.
                            if (dataObjs.Count < 3) throw Exceptions.New<IOException>("Data objects corrupted.");

                            var dataRole = myDataRole == DataRole.DFP ? DataRole.UFP : DataRole.DFP; // Port partner's data role
                            // The partner's role, not ours, selects the bit field on SOP: a DFP
                            // partner's product type sits at bits 23-25, while a UFP partner's or
                            // a cable plug's sits at bits 27-29, each masked to three bits.
                            int productType = (dataRole == DataRole.DFP && reqSOP == SOPs.SOP) ? (dataObjs[0] >> 23).GetMasked(3) : (dataObjs[0] >> 27).GetMasked(3);
                            // The VID is the low 16 bits of the ID header.
                            int vid = dataObjs[0].GetMasked(16);
                            // The PID is the upper 16 bits of the product object.
                            int pid = (dataObjs[2] >> 16).GetMasked(16);
                            // The text starts with the raw number, giving for example "3 = Cable
                            // Plug / Passive Cable" for a product type of 3 on a non-SOP request.
                            string connType = productType + " = ";
                            if (reqSOP != SOPs.SOP)
                            {
                                connType += "Cable Plug / ";
                                switch (productType)
                                {
                                    case 0x0: connType += "Undefined"; break;
                                    case 0x3: connType += "Passive Cable"; break;
                                    case 0x4: connType += "Active Cable"; break;
                                    default: connType += "Reserved"; break;
                                }
                            }
                            else if (dataRole == DataRole.UFP)
                            {
                                connType += "UFP / ";
                                switch (productType)
                                {
                                    case 0x0: connType += "Undefined"; break;
                                    case 0x1: connType += "PDUSB Hub"; break;
                                    case 0x2: connType += "PDUSB Peripheral"; break;
                                    case 0x5: connType += "AMA"; break;
                                    default: connType += "Reserved"; break;
                                }

                            }
                            else
                            {
                                connType += "DFP / ";
                                switch (productType)
                                {
                                    case 0x0: connType += "Undefined"; break;
                                    case 0x1: connType += "PDUSB Hub"; break;
                                    case 0x2: connType += "PDUSB Host"; break;
                                    case 0x3: connType += "Power Brick"; break;
                                    case 0x4: connType += "AMC"; break;
                                    default: connType += "Reserved"; break;
                                }
                            }
                            // The 16 passed here matches the 16-bit VID and PID; mode objects
                            // below pass 32.
                            string vidHex = vid.HexStringPrefixed0x(16);
                            string pidHex = pid.HexStringPrefixed0x(16);

                            parseRespCallback?.Invoke(uicOpCode, connType, vidHex, pidHex);
                            break;

                        case OpCodeVDMDiscoverSVIDs:
                            var svids = dataObjs.Select(_dataObj => _dataObj.HexStringPrefixed0x(16)).ToArray();
                            parseRespCallback?.Invoke(uicOpCode, svids);
                            break;

                        case OpCodeVDMDiscoverModes:
                            var modes = dataObjs.Select(_dataObj => _dataObj.HexStringPrefixed0x(32)).ToArray();
                            parseRespCallback?.Invoke(uicOpCode, modes);
                            break;

                        // Unreachable because the table lookup above already rejected every other
                        // opcode.
                        default: throw Exceptions.Unreachable;
                    }
                    return;
            }

            // Reached only for command types outside 1 to 3.
            throw Exceptions.New<IOException>("Illegal response ({0}) received.", cmdType);
        }
    }
}
