using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using TelneVo.Cmod;
using TelneVo.Data;
using TelneVo.Extensions;
using TelneVo.Library;
using TelneVo.Setup;
using TelneVo.User;

namespace TelneVo
{
    /// <summary>
    /// Start-up of TelneVo: switches, user settings, product data, adapter, then the main window.
    /// </summary>
    public static class Program
    {
        static Program()
        {
            CmodComm.Current.Connected += HandleCmodCommConnectionStatusChanged;
            CmodComm.Current.Disconnected += HandleCmodCommConnectionStatusChanged;
        }

        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            using (new AppData(args))
            {
                LoadUserConfigs();

                if (UserConfigs.ExecParams.ReleaseToolMode)
                    return Release() ? 0 : 1;

                Open();
                try
                {
                    using (var mainForm = new MainForm())
                        Application.Run(mainForm);
                }
                finally
                {
                    CmodComm.Current.Disconnect();
                }
            }
            return 0;
        }

        /// <summary>
        /// The product data, then the adapter; the command module tool works with no product data.
        /// </summary>
        public static void Open()
        {
            if (!UserConfigs.ExecParams.CmodToolMode)
                LoadData();
            Connect();
        }

        /// <summary>
        /// Loads the settings file that /CFG FILE PATH= names, by default TelneVo.cfg beside the
        /// program. A missing file gets the defaults; later changes are saved to it.
        /// </summary>
        public static void LoadUserConfigs()
        {
            if (UserConfigs.ExecParams.CfgFilePath.IsNotMeaningful())
                UserConfigs.ExecParams.CfgFilePath = FileTool.GetAbsolutePath(AppData.ExeFileName + ".cfg");

            try
            {
                UserConfigs.Current.Load();
            }
            catch (FileNotFoundException)
            {
                UserConfigs.Current.ResetAndSave();
            }
            catch (Exception e)
            {
                AppData.DataLoadLog.ErrorLine(e, "Failed to load the settings \"{0}\".", UserConfigs.ExecParams.CfgFilePath);
            }
        }

        /// <summary>
        /// The product data file that the DATA PATH option names; a folder is searched for the
        /// files of the DATA TYPE that hold a header table, and the first is taken. Null when there
        /// is none.
        /// </summary>
        public static string FindDataFile()
        {
            var path = UserConfigs.Current.ProgramOpts.DataAbsolutePath;
            if (path.IsMeaningful() && Directory.Exists(path))
            {
                var desc = DataFileDescriptor.MatchType(UserConfigs.Current.ProgramOpts.DataFileType) ?? DataFileDescriptor.DefaultFrontEnd;
                return DataLoad.Search(desc, path).OrderBy(_path => _path, StringComparer.OrdinalIgnoreCase).FirstOrDefault();
            }
            return File.Exists(path) ? path : null;
        }

        /// <summary>
        /// Loads the product data file that FindDataFile gives.
        /// </summary>
        public static void LoadData()
        {
            if (UserConfigs.Current.ProgramOpts.NoDataFile)
                return;

            var filepath = FindDataFile();
            if (filepath == null)
            {
                AppData.DataLoadLog.ErrorLine("No product data file is found at \"{0}\".", UserConfigs.Current.ProgramOpts.DataAbsolutePath);
                return;
            }
            LoadData(filepath);
        }

        /// <summary>
        /// Loads the product data into ProgramData in this order: header, slaves, registers,
        /// register descriptions, deprecated registers removed, UI data, batch scripts, ext data.
        /// Errors go to the DataLoadLog; what loaded before an error stays.
        /// </summary>
        public static void LoadData(string filepath)
        {
            var programData = AppData.ProgramData;
            try
            {
                var desc = DataFileDescriptor.MatchFileHeader(filepath);
                if (desc == null)
                    throw Exceptions.New<FormatException>("\"{0}\" is not a product data file.", filepath);

                using (var dataLoad = new DataLoad())
                {
                    dataLoad.OpenDataFile(desc, filepath);
                    if (dataLoad.HeaderTable == null)
                        throw Exceptions.New<FormatException>("\"{0}\" has no header table.", filepath);

                    programData.Initialize(dataLoad.HeaderTable);
                    programData.Device.AddSlaves(dataLoad.CreateSlaves(programData.Header.SlaveDescriptions).ToArray());
                    foreach (var slave in programData.Device.Slaves.ToArray())
                    {
                        dataLoad.ImportRegisters(slave);
                        dataLoad.ImportRegisterDescriptions(slave);
                        dataLoad.RemoveDeprecated(slave);
                        dataLoad.ImportUIData(slave);
                    }
                    programData.ImportUIData(dataLoad.UIDataTables);
                    programData.ImportBatchCmd(dataLoad.BatchCmdTables);
                    programData.ImportExtUIData(dataLoad.ExtUIDataTables);
                }
            }
            catch (Exception e)
            {
                AppData.DataLoadLog.ErrorLine(e, "Failed to load the product data \"{0}\".", filepath);
            }
        }

        /// <summary>
        /// RELEASETOOL mode: the workbook the data path names is written beside it in its packed
        /// form (.DAT). Reports on the console; false on failure.
        /// </summary>
        public static bool Release()
        {
            var filepath = FindDataFile();
            try
            {
                if (filepath == null)
                    throw Exceptions.New<FileNotFoundException>("No product data file is found at \"{0}\".", UserConfigs.Current.ProgramOpts.DataAbsolutePath);

                DataLoad.Convert(DataFileDescriptor.MatchFileHeader(filepath), filepath, DataFileDescriptor.DefaultBackEnd, Path.GetDirectoryName(filepath));
                Console.WriteLine("{0} -> {1}", filepath, DataFileDescriptor.DefaultBackEnd.DefaultFilePath(Path.GetDirectoryName(filepath), filepath));
                return true;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Failed to release \"{0}\": {1}", filepath, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Connects to the first adapter a scan finds; none found leaves the program unconnected.
        /// </summary>
        public static void Connect()
        {
            try
            {
                CmodComm.Current.Scan(Cmod.CMOD.FTDIMPSSE);
                if (CmodComm.Current.FTDITables.Rows.Count > 0)
                    CmodComm.Current.Connect(Cmod.CMOD.FTDIMPSSE, Convert.ToUInt32(CmodComm.Current.FTDITables.Rows[0]["Index"]));
            }
            catch (Exception e)
            {
                AppData.DataLoadLog.ErrorLine(e, "Failed to connect to the adapter.");
            }
        }

        /// <summary>
        /// On connect the data's bus configs go to the adapter and each slave probes its addresses,
        /// so present slaves come online; on disconnect the probes are cleared.
        /// </summary>
        public static void HandleCmodCommConnectionStatusChanged(object sender, EventArgs e)
        {
            var cmodcomm = CmodComm.Current;
            if (cmodcomm.IsConnected)
                foreach (var busConfig in AppData.ProgramData.Header.BusConfigs.Values)
                    busConfig.Config(cmodcomm);
            AppData.ProgramData.Device.Slaves.HandleCmodCommConnectionStatusChanged(cmodcomm);
        }

        /// <summary>
        /// The public ExtClient types, with a public parameterless constructor, of this program and
        /// of the DLLs in dir whose ExtensionAssemblyAttributes product pattern matches product.
        /// </summary>
        public static IEnumerable<Type> FindExtClientTypes(string dir, string product)
        {
            var assemblies = new List<Assembly> { typeof(Program).Assembly };
            ResolveEventHandler resolve = (_sender, _e) => reflectionOnlyLoad(dir, _e.Name);
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += resolve;
            try
            {
                foreach (var file in Directory.GetFiles(dir, "*.dll").OrderBy(_file => _file, StringComparer.OrdinalIgnoreCase))
                {
                    try
                    {
                        if (ExtensionAssemblyAttributesTool.MatchProductAttributeFrom(file, product ?? ""))
                            assemblies.Add(Assembly.LoadFrom(file));
                    }
                    catch (Exception e)
                    {
                        AppData.DataLoadLog.DebugLine("\"{0}\" is not an extension: {1}", file, e.Message);
                    }
                }
            }
            finally
            {
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= resolve;
            }

            return
                from _assembly in assemblies
                from _type in _assembly.GetExportedTypes()
                where typeof(ExtClient).IsAssignableFrom(_type) && !_type.IsAbstract && _type.GetConstructor(Type.EmptyTypes) != null
                select _type;
        }

        /// <summary>
        /// What a DLL looked at without loading it refers to (the attribute's type in this program,
        /// for one) comes from dir, else from the framework.
        /// </summary>
        private static Assembly reflectionOnlyLoad(string dir, string name)
        {
            var loaded = AppDomain.CurrentDomain.ReflectionOnlyGetAssemblies().FirstOrDefault(_assembly => _assembly.FullName == name);
            if (loaded != null)
                return loaded;

            var file = new[] { ".dll", ".exe" }.Select(_ext => Path.Combine(dir, new AssemblyName(name).Name + _ext)).FirstOrDefault(File.Exists);
            return (file != null) ? Assembly.ReflectionOnlyLoadFrom(file) : Assembly.ReflectionOnlyLoad(name);
        }

        /// <summary>
        /// One client of each type; its ID is its type's name. A client whose Prereq is false, or
        /// that fails, is dropped.
        /// </summary>
        public static ExtClient[] CreateClients(IEnumerable<Type> types)
        {
            var clients = new List<ExtClient>();
            foreach (var type in types)
            {
                ExtClient client = null;
                try
                {
                    client = (ExtClient)Activator.CreateInstance(type);
                    if (client.Prereq(type.Name))
                    {
                        clients.Add(client);
                        continue;
                    }
                }
                catch (Exception e)
                {
                    AppData.DataLoadLog.ErrorLine(e, "Failed to create \"{0}\".", type.FullName);
                }
                if (client != null)
                    client.Dispose();
            }
            return clients.ToArray();
        }
    }
}
