/*
 * Stores named settings as lines of the form name=value in a plain text file, and reads or
 * rewrites them one key at a time. A caller first picks the file with SetPath or SetPathCreate.
 * Until one of them accepts a file, the path stays null and Read, Write, Remove and RemoveAll
 * return at once without touching the file or Fail. Each Read rescans the whole file and each
 * Write or Remove rewrites it whole, so nothing is cached between calls. Errors are reported only
 * through the public Fail flag, because exceptions inside the try blocks are swallowed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MAX17320
{
    public class SettingsFile
    {
        /// <summary>
        /// Null or empty until SetPath or SetPathCreate accepts a file; the guard at the top of
        /// every other public method checks it.
        /// </summary>
        private string Path;
        /// <summary>
        /// Error flag shared by all operations. SetPath, SetPathCreate and a successful Read reset
        /// it to false, but Write, Remove and RemoveAll only ever set it, so a failure stays
        /// visible across later calls until ClearFail runs or a new path is chosen.
        /// </summary>
        public bool Fail =false;
        public void ClearFail()
        {
            Fail = false;
        }

        /// <summary>
        /// Selects a settings file, creating its folder and an empty file when it does not exist
        /// yet; an existing file is kept as it is. Path and Fail are reset first, so if the try
        /// block throws, Path stays null and Fail is true.
        /// </summary>
        public void SetPathCreate(String Filepath)
        {
            String DirectoryPath ="";
            // Fully qualified because the Path field hides the System.IO.Path class inside this
            // type.
            DirectoryPath = System.IO.Path.GetDirectoryName(Filepath);
            Fail = false;
            Path = null;
            try
            {
                if(File.Exists(Filepath) == false)

                {
                    Directory.CreateDirectory(DirectoryPath);
                    // Dispose closes the handle that File.Create returns, so later reads and
                    // writes can open the file.
                    File.Create(Filepath).Dispose();
                }
                Path = Filepath;
            }
            catch
            {
                Fail = true;
            }

        }

        /// <summary>
        /// Unlike SetPathCreate, a missing file is not an error here: Path stays null and Fail
        /// stays false, and later calls then do nothing silently.
        /// </summary>
        public void SetPath(String Filepath)
        {
            Fail = false;
            Path = null;
            try
            {
                if (File.Exists(Filepath))
                {
                    Path = Filepath;
                }
            }
            catch
            {
                Fail=true;
            }
        }

        /// <summary>
        /// Converts the value with Convert.ToBoolean, which accepts True or False in any letter
        /// case, as written by Write. answer is left unchanged when the key is absent or conversion
        /// fails.
        /// </summary>
        public void Read(String name, ref bool answer)
        {
            String[] strLines;
            String[] words;
            String element = "";
            if (String.IsNullOrEmpty(Path))
            {
                return;
            }

            // Fail is raised before the scan and cleared only once a matching line converts, so a
            // missing key, an unreadable file or a bad value all end with Fail true.
            Fail = true;
            try
            {
                strLines = File.ReadAllLines(Path);
                foreach (String s in strLines)
                {
                    element = s;
                    // A line splits at each '=', so for key=value words[0] is the key. A line with
                    // no '=' that equals name has no words[1]; that throws, is caught, and ends
                    // the search with Fail set.
                    words = element.Split('=');
                    if (words[0] == name)
                    {
                        answer = Convert.ToBoolean(words[1]);
                        Fail = false;
                        // Stops at the first match, so if a key appears twice the earlier line
                        // wins.
                        break;
                    }

                }
            }
            catch
            {}
        }

        /// <summary>
        /// Returns only the text between the first and second '='. For example, the line Key=a=b
        /// splits into Key, a and b, so answer becomes just a.
        /// </summary>
        public void Read(String name, ref String answer)
        {
            String[] strLines;
            String[] words;
            String element = "";
            if (String.IsNullOrEmpty(Path))
            {
                return;
            }

            Fail = true;
            
            try
            {
                strLines = File.ReadAllLines(Path);
                foreach(String s in strLines)
                {
                    element = s;
                    words = element.Split('=');
                    if (words[0] == name)
                    {
                        answer = words[1];
                        Fail = false;
                        break;
                    }

                }
            }
            catch 
            {
            }
        }
        
        /// <summary>
        /// Convert.ToInt32 throws on empty, non-numeric or out-of-range text such as 3000000000;
        /// the catch then keeps answer and leaves Fail true.
        /// </summary>
        public void Read(String name, ref int answer)
        {
            String[] strLines;
            String[] words;
            String element = "";
            if (String.IsNullOrEmpty(Path))
            {
                return;
            }

            Fail = true;
            try
            {
                strLines = File.ReadAllLines(Path);
                foreach (String s in strLines)
                {
                    element = s;
                    words = element.Split('=');
                    if (words[0] == name)
                    {
                        answer = Convert.ToInt32(words[1]);
                        Fail = false;
                        break;
                    }
                }
            }
            catch 
            {
            }
        }
        
        public void Read(String name, ref double answer)
        {
            String[] strLines;
            String[] words;
            String element = "";
            if (String.IsNullOrEmpty(Path))
            {
                return;
            }

            Fail = true;
            try
            {
                strLines = File.ReadAllLines(Path);
                foreach (String s in strLines)
                {
                    element = s;
                    words = element.Split('=');
                    if (words[0] == name)
                    {
                        answer = Convert.ToDouble(words[1]);
                        Fail = false;
                        break;
                    }

                }
            }
            catch 
            { }
        }

        /// <summary>
        /// Replaces every line whose key equals name with one name=value line appended at the end,
        /// so the key moves to the bottom. For example, lines A=1 and B=2 become B=2 and A=True
        /// after Write("A", true).
        /// </summary>
        public void Write(String name, bool value)
        {
            String[] words;
            List<String> fileLines = new List<String>();
            List<String> newLines = new List<String>();
            String element = "";
            if (String.IsNullOrEmpty(Path))
            {
                return;
            }

            try
            {
                fileLines = new List<String>(File.ReadAllLines(Path));
            }
            catch
            {
                // If reading fails but the file still exists, nothing is written and its contents
                // survive. If the file has vanished, the loop runs over an empty list and the file
                // is recreated holding only this one line.
                Fail = true;
                if (File.Exists(Path)) return;
            }
            foreach (String s in fileLines)
            {
                element = s;
                words = element.Split('=');
                // Drops all duplicates of the key, not just the first one.
                if (words[0] != name)
                {
                    newLines.Add(element);
                }
            }

            newLines.Add(name + "=" + Convert.ToString(value));
            try
            {
                // Rewrites the whole file. Fail is not cleared on success, so it may still report
                // an earlier error.
                File.WriteAllLines(Path, newLines.ToArray());
            }
            catch
            {
                Fail = true;
            }
        }
        
        /// <summary>
        /// Uses the same replace-and-append steps as the bool overload. value is stored as given,
        /// so a value containing a line break or '=' will not read back intact.
        /// </summary>
        public void Write(String name, String value)
        {
            String[] words;
            List<String> fileLines = new List<String>();
            List<String> newLines = new List<String>();
            String element = "";
            if (String.IsNullOrEmpty(Path))
            {
                return;
            }

            try
            {
                fileLines = new List<String>(File.ReadAllLines(Path));
            }
            catch
            {
                Fail = true;
                if (File.Exists(Path)) return;
            }
            foreach (String s in fileLines)
            {
                element = s;
                words = element.Split('=');
                if (words[0] != name)
                {
                    newLines.Add(element);
                }
            }

            newLines.Add(name + "=" + value);
            try
            {
                File.WriteAllLines(Path, newLines.ToArray());
            }
            catch
            {
                Fail = true;
            }
        }
        
        /// <summary>
        /// Uses the same steps as the bool overload, with the number formatted by Convert.ToString.
        /// </summary>
        public void Write(String name, int value)
        {
            String[] words;
            List<String> fileLines = new List<String>();
            List<String> newLines = new List<String>();
            String element = "";
            if (String.IsNullOrEmpty(Path))
            {
                return;
            }

            try
            {
                fileLines = new List<String>(File.ReadAllLines(Path));
            }
            catch
            {
                Fail = true;
                if (File.Exists(Path)) return;
            }
            foreach (String s in fileLines)
            {
                element = s;
                words = element.Split('=');
                if (words[0] != name)
                {
                    newLines.Add(element);
                }
            }

            newLines.Add(name + "=" + Convert.ToString(value));
            
            try
            {
                File.WriteAllLines(Path, newLines.ToArray());
            }
            catch
            {
                Fail = true;
            }
        }
        
        /// <summary>
        /// Uses the same steps as the bool overload; the number is formatted with the current
        /// culture.
        /// </summary>
        public void Write(String name, double value)
        {
            String[] words;
            List<String> fileLines = new List<String>();
            List<String> newLines = new List<String>();
            String element = "";
            if (String.IsNullOrEmpty(Path))
            {
                return;
            }

            try
            {
                fileLines =new List<String>(File.ReadAllLines(Path));
            }
            catch
            {
                Fail = true;
                if (File.Exists(Path)) return;
            }
            foreach (String s in fileLines)
            {
                element = s;
                words = element.Split('=');
                if (words[0] != name)
                {
                    newLines.Add(element);
                }
            }

            newLines.Add(name + "=" + Convert.ToString(value));

            try
            {
                File.WriteAllLines(Path, newLines.ToArray());
            }
            catch
            {
                Fail = true;
            }
        }

        /// <summary>
        /// Deletes every line keyed by name and rewrites the rest in their original order. Unlike
        /// Write, any read failure returns before writing. A missing key just rewrites the file
        /// unchanged.
        /// </summary>
        public void Remove(String name)
        {
            String[] words;
            List<String> fileLines = new List<String>();
            List<String> newLines = new List<String>();
            String element = "";
            if (String.IsNullOrEmpty(Path))
            {
                return;
            }

            try
            {
                fileLines = new List<String>(File.ReadAllLines(Path));
            }
            catch
            {
                Fail = true;
                return;
            }
            foreach (String s in fileLines)
            {
                element = s;
                words = element.Split('=');
                if (words[0] != name)
                {
                    newLines.Add(element);
                }
            }

            try
            {
                File.WriteAllLines(Path, newLines.ToArray());
            }
            catch
            {
                Fail = true;
            }
        }
        /// <summary>
        /// Empties the settings by deleting the file and creating a new empty one at the same path.
        /// If Delete succeeds but Create fails, the file is left absent; after that, Write can
        /// recreate it but Read sets Fail.
        /// </summary>
        public void RemoveAll()
        {
            if (String.IsNullOrEmpty(Path))
            {
                return;
            }

            try
            {
                File.Delete(Path);
                File.Create(Path).Dispose();
            }
            catch
            {
                Fail = true;
            }
        }
    }
}
