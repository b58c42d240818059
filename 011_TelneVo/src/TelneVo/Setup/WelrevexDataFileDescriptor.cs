/*
 * Describes each supported data-file format: its type key, display name, extension, leading header
 * bytes, and how its content is decoded and encoded. DataFileDescriptor keeps a fixed registry of
 * three format instances. Static lookups find a format either by type key or by comparing a file's
 * first bytes with each format's header. The Welrevex-based formats write their name plus a zero
 * byte as the header and store the content after it compressed and/or encrypted. Encoding applies
 * those two steps in the opposite order to decoding.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace TelneVo.Setup
{
   using Library;

   internal abstract class NonWelrevexDataFileDescriptor : DataFileDescriptor
   {
      #region Constructor
      protected NonWelrevexDataFileDescriptor(string type, string name, string fileext)
         : base(type, name, fileext, false)
      {
      }
      #endregion
   }

   internal abstract class WelrevexDataFileDescriptor : DataFileDescriptor
   {
      #region Constants
      const string DATACRYPT_KEY = "DATACRYPT-KEY-PLACEHOLDER";
      #endregion

      #region Properties
      public bool Crypted { get; private set; }
      public bool Compressed { get; private set; }

      /// <summary>
      /// The header is the ASCII name followed by one zero byte, so a name of "AB" gives the three
      /// bytes 41 42 00. Because the zero byte ends the header, a format whose name is a prefix of
      /// another format's name still has a distinct header.
      /// </summary>
      protected override byte[] FileHeader { get { return Encoding.ASCII.GetBytes(Name).Append((byte)0).ToArray(); } }
      #endregion

      #region Constructor
      protected WelrevexDataFileDescriptor(string type, string name, string fileext, bool packed, bool crypt, bool compress)
          : base(type, name, fileext, packed)
      {
          Crypted = crypt;
          Compressed = compress;
      }
      #endregion

      #region Method
      internal override Stream DecodeInput(Stream input)
      {
          // Decryption comes before unzipping, the reverse of EncodeInput, so encoded content
          // round-trips. The intermediate stream is disposed by the using, and the returned stream
          // belongs to the caller.
          using(Stream decryptedInput = Crypted ? input.Decrypt(DATACRYPT_KEY) : input.Duplicate())
              return Compressed ? decryptedInput.Unzip() : decryptedInput.Duplicate();
      }

      internal override Stream EncodeInput(Stream input)
      {
          using(Stream zippedInput = Compressed ? input.Zip() : input.Duplicate())
              return Crypted ? zippedInput.Encrypt(DATACRYPT_KEY) : zippedInput.Duplicate();
      }

      internal override Stream DecodeFile(string filepath)
      {
         try
         {
            using(var file = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
               // The header is skipped by its length only and is not checked against the file.
               // Callers that need the format confirmed use MatchFileHeader first.
               file.Seek(FileHeader.Length, SeekOrigin.Begin);
               return DecodeInput(file);
            }
         }
         catch(CryptographicException inner)
         {
            // The cryptographic failure is kept as the first exception, and a FormatException
            // naming the format and its header length is added after it. Both are handed to
            // FIFOedException in that order.
            FormatException outer = Exceptions.New<FormatException>("{0} ({1}) file might be corrupted.", Name, FileHeader.Length);
            throw new Exceptions.FIFOedException(new Exception[] { inner, outer });
         }
      }
      #endregion
   }

   public abstract class DataFileDescriptor
   {
      #region Static Member
      /// <summary>
      /// Order matters: MatchFileHeader returns the first descriptor whose header matches, and
      /// MatchType expects each Type to be unique ignoring case.
      /// </summary>
      private static DataFileDescriptor[] s_AllDescriptors =
              {
                  new XlsDataFileDescriptor(),
                  new EncZipDataFileDescriptor(),
                  new EncZip2DataFileDescriptor(),
              };
      #endregion

      #region Property
      public string Type { get; private set; }
      public string Name { get; private set; }
      public string FileExt { get; private set; }
      public bool Packed { get; private set; }
      public string FileFilter { get { return Name + "|*." + FileExt; } }
      protected abstract byte[] FileHeader { get; }
      #endregion

      #region Constructor
      protected DataFileDescriptor(string type, string name, string fileext, bool packed)
      {
         Type = type;
         Name = name;
         // A null extension becomes "*", so FileFilter then reads "Name|*.*".
         FileExt = fileext ?? "*";
         Packed = packed;
      }

      public override string ToString() { return Type; }
      #endregion

      #region Method
      public string DefaultFilePath(string dirname, string filename) { return FileTool.CombilePath(dirname, DefaultFileName(filename)); }

      /// <summary>
      /// Only the base name is kept: "c:\in\report.xls" with FileExt "DAT" gives "report.DAT".
      /// </summary>
      public string DefaultFileName(string filename) { return Path.GetFileNameWithoutExtension(filename) + "." + FileExt; }

      internal abstract Stream DecodeInput(Stream input);

      internal abstract Stream EncodeInput(Stream input);

      internal abstract Stream DecodeFile(string filepath);
      
      internal abstract IEnumerable<DataQuery> CreateDataQueries(string srcpath);
      internal abstract void SerializeDataQueries(DataQueryFactory factory, string dirpath, out string[] outputFiles);

      public IEnumerable<string> EnumerateFiles(string path, SearchOption options = SearchOption.TopDirectoryOnly)
      {
          return Directory.EnumerateFiles(path, "*.*", options).Where(_file => _file.InsensitivelyPostfixed("." + FileExt));
      }

      public virtual void CopyFile(string srcpath, string dstpath)
      {
         File.Copy(srcpath, dstpath);
      }

      internal Stream EncodeFile(string filepath)
      {
         // The source file is closed as soon as this returns, so the stream EncodeInput returns
         // must not depend on it staying open.
         using(var file = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            return EncodeInput(file);
      }
      #endregion

      #region Static Property
      /// <summary>
      /// Each of these properties looks up the registry again by type key, so it returns the shared
      /// registered instance.
      /// </summary>
      public static DataFileDescriptor Xls { get { return MatchType("XLS"); } }

      public static DataFileDescriptor EncZip { get { return MatchType("ENC.ZIP"); } }

      public static DataFileDescriptor EncZip2 { get { return MatchType("ENC.ZIP.2"); } }

      public static DataFileDescriptor DefaultBackEnd { get { return DataFileDescriptor.EncZip2; } }

      public static DataFileDescriptor DefaultFrontEnd { get { return DataFileDescriptor.Xls; } }

      public static IEnumerable<DataFileDescriptor> AllDescriptors { get { return s_AllDescriptors; } }

      public static IEnumerable<string> FileFilters { get { return AllDescriptors.Select(_desc => _desc.FileFilter); } }
      #endregion

      #region Static Method
      /// <summary>
      /// SingleOrDefault yields null for an unknown type and throws if two registered types match.
      /// </summary>
      public static DataFileDescriptor MatchType(string type) { return AllDescriptors.SingleOrDefault(_desc => _desc.Type.InsensitivelyEquals(type)); }

      public static DataFileDescriptor MatchFileHeader(string filepath)
      {
         if(!File.Exists(filepath)) return null;

         // Matching reads a temporary copy rather than the source file. The finally block deletes
         // that copy even if reading throws.
         string tmpPath = Path.GetTempFileName();
         File.Copy(filepath, tmpPath, true);
         try
         {
            using(var tmpFile = new FileStream(tmpPath, FileMode.Open, FileAccess.Read)) return MatchFileHeader(tmpFile);
         }
         finally
         {
            File.Delete(tmpPath);
         }
      }

      protected static DataFileDescriptor MatchFileHeader(FileStream file)
      {
         // Formats whose header is longer than the file are skipped. After a mismatch the stream
         // is rewound so the next header is compared from byte zero. After a match the stream is
         // left just past the header.
         foreach(var item in AllDescriptors)
            if(item.FileHeader.Length <= file.Length)
            {
               if(file.ReadBytes(item.FileHeader.Length).SequenceEqual(item.FileHeader)) return item;

               file.Seek(0, SeekOrigin.Begin);
            }

         return null;
      }
      #endregion
   }
}
