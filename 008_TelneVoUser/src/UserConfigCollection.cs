/*
 * Keeps one UserConfig per section name. The four typed sections are registered up front, and any
 * other name is created on first lookup. Saving deletes the file and rewrites the sections from
 * scratch. A suspension tap lets batches of changes defer saving: Save calls made while it is
 * suspended are only counted, and one Save runs when the tap raises Resumed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TelneVo.Library;
namespace TelneVo.User
{
    public class UserConfigCollection : RestrictedStringIndexedDictionaryType<UserConfig>
    {
        private Tap m_SaveSuspension = new Tap();
        /// <summary>
        /// Counts Save requests made while suspended; only whether the count is non-zero matters.
        /// </summary>
        private UInt32 m_SavePendingCount = 0;
        public UserConfigHeader Header => (UserConfigHeader)this[UserConfigHeader.Key];
        public UserConfigProgramConsts ProgramConsts => (UserConfigProgramConsts)this[UserConfigProgramConsts.Key];
        public UserConfigProgramOpts ProgramOpts => (UserConfigProgramOpts)this[UserConfigProgramOpts.Key];
        public UserConfigExecParams ExecParams => (UserConfigExecParams)this[UserConfigExecParams.Key];
        public override UserConfig this[String key]
        {
            get
            {
                // Unknown names, such as sections found in a loaded file, get a plain UserConfig
                // built from the matching default section, if there is one.
                if (!ContainsKey(key)) _add(key, new UserConfig(this, key));
                return base[key];
            }
        }
        internal UserConfigCollection()
            : base(true, default(UserConfig), default(IEnumerable<KeyValuePair<String, UserConfig>>))
        {
            addPredefinedUsrCfg(new UserConfigHeader(this));
            addPredefinedUsrCfg(new UserConfigProgramConsts(this));
            addPredefinedUsrCfg(new UserConfigProgramOpts(this));
            addPredefinedUsrCfg(new UserConfigExecParams(this));
            m_SaveSuspension.Resumed += onSaveResumed;
        }
        public DisposableFlag GetSaveSuspensionOneTimeFlag() => m_SaveSuspension.GetOneTimeFlag();
        public void Load()
        {
            using (GetSaveSuspensionOneTimeFlag())
            {
                var filepath = ExecParams.CfgFilePath;
                if (!File.Exists(filepath)) throw Exceptions.New<FileNotFoundException>("File not found");
                using (var fileStream = new FileStream(filepath, FileMode.Open, FileAccess.Read))
                {
                    var sections = UserConfig.ParseXDoc(fileStream);
                    if (!sections.ContainsKey(UserConfigHeader.Key))
                        throw Exceptions.New<KeyNotFoundException>("CFG header not found");
                    // Section keys arrive upper-cased from ParseXDoc, which matches the upper-case
                    // Key constants such as "HEADER".
                    foreach (var section in sections) this[section.Key].Override(section.Value);
                }
                // Checked after all sections are applied, so the comparison sees the file's FORMAT
                // VERSION in the header's user layer.
                if (!Header.CheckFormatVersion()) throw Exceptions.New<KeyNotFoundException>("CFG format version mismatched");
            }
        }
        public void Save()
        {
            if (m_SaveSuspension.IsSuspended) { m_SavePendingCount++; return; }
            m_SavePendingCount = 0;
            // With no CFG FILE PATH value nothing is written, and the pending count has already
            // been cleared.
            if (ExecParams.CfgFilePath.IsNotMeaningful()) return;
            File.Delete(ExecParams.CfgFilePath);
            UserConfig.WriteXDoc(Values, ExecParams.CfgFilePath);
        }
        public void ResetAndSave()
        {
            using (GetSaveSuspensionOneTimeFlag())
            {
                UserConfig.Reset(Values);
                Save();
            }
        }
        /// <summary>
        /// Clears the count so that a following resume does not write the file.
        /// </summary>
        public void DiscardSavePending() => m_SavePendingCount = 0;
        private void addPredefinedUsrCfg(UserConfig usrCfg) => _add(usrCfg.Name, usrCfg);
        private void onSaveResumed(Object sender, EventArgs e)
        {
            if (m_SavePendingCount > 0) Save();
        }
    }
}
