/*
 * Implements the three registered formats. The spreadsheet format passes bytes through unchanged
 * and is recognised by a fixed eight-byte header. The first encrypted format stores one
 * spreadsheet per file, zipped and then encrypted behind its name header. The second encrypted
 * format packs several named entries into one file. Each entry is zipped and encrypted as in the
 * first format, the entries are joined with a name and length prefix, and the whole block is
 * encrypted again. That format also reads files of the first format, and writes them when there is
 * a single entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TelneVo.Setup
{
   using Library;

   internal class XlsDataFileDescriptor : NonWelrevexDataFileDescriptor
   {
      #region Property
      protected override byte[] FileHeader { get { return new byte[] { 0xd0, 0xcf, 0x11, 0xe0, 0xa1, 0xb1, 0x1a, 0xe1 }; } }
      #endregion

      #region Constructor
      internal XlsDataFileDescriptor()
         : base("XLS", "Microsoft Office Excel Workbook", "XLS")
      {
      }
      #endregion

      #region Method
      internal override Stream DecodeInput(Stream input) { return input.Duplicate(); }

      internal override Stream EncodeInput(Stream input) { return input.Duplicate(); }

      /// <summary>
      /// No header is skipped here, unlike the encrypted formats, because these header bytes are
      /// part of the workbook itself.
      /// </summary>
      internal override Stream DecodeFile(string filepath) { return new FileStream(filepath, FileMode.Open, FileAccess.Read); }

      internal override IEnumerable<DataQuery> CreateDataQueries(string srcpath)
      {
         string filename = Path.GetFileName(srcpath);
         // The query points at a temporary copy of the source, while its name keeps the source's
         // file name.
         string filepath = Path.GetTempFileName();
         File.Copy(srcpath, filepath, true);

         return new DataQuery[] { new DataQuery(filename, filepath, true) };
      }

      internal override void SerializeDataQueries(DataQueryFactory factory, string dirpath, out string[] outputFiles)
      {
         // ToArray forces the lazy iterator to run now, so every copy is made before the method
         // returns.
         outputFiles = serializeDataQueries(factory, dirpath).ToArray();
      }

      private IEnumerable<string> serializeDataQueries(DataQueryFactory factory, string dirpath)
      {
         foreach(DataQuery item in factory.DataQueries)
         {
            // The query name's extension is replaced, so "book.dat" becomes "book.XLS". Copies
            // overwrite, so two queries with the same base name leave only the last one's file.
            var dstpath = DefaultFilePath(dirpath, item.Name);
            File.Copy(item.FilePath, dstpath, true);
            yield return dstpath;
         }
      }
      #endregion
   }

   internal class EncZipDataFileDescriptor : WelrevexDataFileDescriptor
   {
      #region Constructor
      internal EncZipDataFileDescriptor()
         : base("ENC.ZIP", "Welrevex EVKit GUI Compressed & Encrypted Data", "DAT", false, true, true)
      {
      }
      #endregion

      #region Method
      internal override IEnumerable<DataQuery> CreateDataQueries(string srcpath)
      {
         // The query is named as the spreadsheet it holds: "data.DAT" becomes "data.XLS".
         string filename = DefaultFrontEnd.DefaultFileName(srcpath);
         string filepath = Path.GetTempFileName();

         // The decoded body, with the header skipped, decrypted and unzipped, is written to a
         // fresh temporary file.
         using(Stream outfile = new FileStream(filepath, FileMode.Create))
         using(Stream inputfile = DecodeFile(srcpath))
            inputfile.CopyTo(outfile);

         return new DataQuery[] { new DataQuery(filename, filepath, true) };
      }

      internal override void SerializeDataQueries(DataQueryFactory factory, string dirpath, out string[] outputFiles)
      {
         outputFiles = serializeDataQueries(factory, dirpath).ToArray();
      }

      private IEnumerable<string> serializeDataQueries(DataQueryFactory factory, string dirpath)
      {
         foreach(DataQuery item in factory.DataQueries)
         {
            var dstpath = DefaultFilePath(dirpath, item.Name);
            using(var df = new FileStream(dstpath, FileMode.Create))
            {
               // Each output file gets its own header followed by the zipped and encrypted query
               // content, which is the layout DecodeFile reads back.
               df.WriteBytes(FileHeader);
               using(var dt = EncodeFile(item.FilePath)) dt.CopyTo(df);
            }
            yield return dstpath;
         }
      }
      #endregion
   }

   internal class EncZip2DataFileDescriptor : WelrevexDataFileDescriptor
   {
      #region Constants
      /// <summary>
      /// This value is passed as the endianness flag to both ReadUInt32 and WriteUInt32, so entry
      /// lengths are read in the byte order they were written.
      /// </summary>
      private const bool IsHeaderLittleEndian = false;
      #endregion

      #region Constructor
      internal EncZip2DataFileDescriptor()
         : base("ENC.ZIP.2", "Welrevex EVKit GUI Compressed & Encrypted Data v2", "DAT", true, true, false)
      {
      }
      #endregion

      #region Method
      public override void CopyFile(string srcpath, string dstpath)
      {
         // A source still in the older single-entry format is copied in that format, without
         // conversion.
         if(DataFileDescriptor.MatchFileHeader(srcpath) == DataFileDescriptor.EncZip)
         {
            DataFileDescriptor.EncZip.CopyFile(srcpath, dstpath);
            return;
         }

         // Only the entry named after the source is renamed: copying "a.DAT" to "b.DAT" turns
         // entry "a.XLS" into "b.XLS", and other entries keep their names. ToArray extracts every
         // entry to a temporary file before any renaming.
         string oldname = DefaultFrontEnd.DefaultFileName(srcpath);
         string newname = DefaultFrontEnd.DefaultFileName(dstpath);
         var newqueries = createDataQueries(srcpath).ToArray();

         string[] outputFiles;
         foreach(DataQuery item in newqueries)
            if(item.Name.InsensitivelyEquals(oldname))
               item.Name = newname;

         // The container is written straight to dstpath, which is a file path here, not a
         // directory.
         serializeDataQueries(newqueries, dstpath, out outputFiles);
      }

      internal override IEnumerable<DataQuery> CreateDataQueries(string srcpath)
      {
         // Both layouts are accepted, and the file header decides which reader runs.
         return DataFileDescriptor.MatchFileHeader(srcpath) == DataFileDescriptor.EncZip
            ? DataFileDescriptor.EncZip.CreateDataQueries(srcpath)
            : createDataQueries(srcpath);
      }

      internal override void SerializeDataQueries(DataQueryFactory factory, string dirpath, out string[] outputFiles)
      {
         // A single query is written in the older single-entry format under its own name. Any
         // other count, including zero, produces one container named after the factory.
         if(factory.DataQueries.Count() == 1) DataFileDescriptor.EncZip.SerializeDataQueries(factory, dirpath, out outputFiles);
         else
         {
            string dstpath = DefaultFilePath(dirpath, factory.Name);
            serializeDataQueries(factory.DataQueries, dstpath, out outputFiles);
         }
      }

      internal override Stream DecodeFile(string filepath)
      {
         // For this format's own files, base.DecodeFile skips the header and only decrypts, since
         // Compressed is false here.
         return DataFileDescriptor.MatchFileHeader(filepath) == DataFileDescriptor.EncZip
            ? DataFileDescriptor.EncZip.DecodeFile(filepath)
            : base.DecodeFile(filepath);
      }

      private IEnumerable<DataQuery> createDataQueries(string srcpath)
      {
         // This is a lazy iterator: the decoded stream stays open between yields and is disposed
         // only when enumeration ends.
         using(Stream inputfile = DecodeFile(srcpath))
         {
            while(!inputfile.EndOfStream())
            {
               string dstpath = Path.GetTempFileName();
               // Entry layout is a zero-terminated ASCII name, a four-byte length, and then that
               // many bytes of content zipped and encrypted as in the older format, which
               // EncZip.DecodeInput undoes.
               string dstname = inputfile.ReadASCIIStringZ();
               uint length = inputfile.ReadUInt32(IsHeaderLittleEndian);

               using(Stream infile = inputfile.Duplicate((int)length))
                  DataFileDescriptor.EncZip.DecodeInput(infile).WriteToFile(dstpath, true);

               yield return new DataQuery(dstname, dstpath, true);
            }
         }
      }

      private void serializeDataQueries(IEnumerable<DataQuery> queries, string dstpath, out string[] outputFiles)
      {
         // The container is built in memory first because the outer encryption runs over the whole
         // block.
         using(var outfile = new MemoryStream())
         {
            foreach(var item in queries)
               using(var infile = DataFileDescriptor.EncZip.EncodeFile(item.FilePath))
               {
                  outfile.WriteASCIIStringZ(item.Name);
                  // infile is the already encoded entry, so the length written is the encoded size
                  // that createDataQueries reads back.
                  outfile.WriteUInt32((UInt32)infile.Length, IsHeaderLittleEndian);
                  infile.CopyTo(outfile);
               }

            using(var dstfile = new FileStream(dstpath, FileMode.Create))
            {
               dstfile.WriteBytes(FileHeader);

               // The buffer is rewound from the end, where the writes left it, before it is
               // encoded.
               outfile.Seek(0, SeekOrigin.Begin);
               using(var encoded = EncodeInput(outfile)) encoded.CopyTo(dstfile);
            }

            outputFiles = new string[] { dstpath };
         }
      }
      #endregion
   }
}
