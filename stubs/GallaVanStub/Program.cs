/*
 * STAND-IN for the native GallaVan.exe helper, a whole conversion engine that can't be had here.
 * It converts nothing for real: it speaks the helper's protocol on stdin and stdout (0xBF, a 4-byte
 * little-endian length, a protobuf body; Count raw bytes after an IoData or IoWriteBytes) and
 * computes every answer from what the library sends it.
 *
 * Conventions:
 * - A document is a zip archive when it starts with PK\3\4, a PDF when it starts with %PDF, else
 *   UTF-8 text. A text's pages are split at form feeds; a PDF's at each "/Type /Page" object, its
 *   text being the strings in parentheses; an archive has one page listing its entries.
 * - File ids: text 1100, PDF 1200, archive 1300. Raw ids: text 1101 with a UTF-8 byte order mark,
 *   PDF 1200 plus the minor version digit of its header, archive 1300 plus the version byte of its
 *   first local header.
 * - Directive lines in a text or a template: "@include NAME" is replaced by the file that the
 *   library opens for it (OpenFileCallback: TEMPLATE in a template, PATH for an absolute name,
 *   INPUT otherwise); "@note TEXT" becomes a slide note and "@hidden" hides its page (PageInfo).
 * - Archive entries are addressed by their index: DASaveTreeRecord and DAOpenTreeRecord by record,
 *   or by data1 in their random form (flags and data2 unused); DAOpenSubdocumentById by id;
 *   DAOpenDocumentObject by type 1 (an archive entry) and data1 (data2 to data4 unused).
 *   DAGetObjectInfo gives the name, the file id, the compression (8 deflated, 0 stored) and, as
 *   flags, the index in the parent (0 for a top document).
 * - The export writes the template (option 3), the other options, the key/value pairs, then each
 *   page with its margin text (NewPageCallback). Text hilites are marked [[...]] and redactions
 *   replaced by their label, by character position in the whole text; area and stamp hilites are
 *   listed on the page that their section (0-based) names.
 * - An exported archive entry goes to the sink that CreateNewFileCallback returns, or into
 *   GallaVanStub-PID in the temp folder; an exported PDF is copied to the sink that
 *   CreateNewTempFileCallback returns (ioId 0, the first of every connection, means none), or to a
 *   temp file reported by NewTempFileInfoCallback.
 * - GallaVanStubDelay (milliseconds) in its environment delays every answer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using GallaVan;
using Google.Protobuf;
using Zenlelia;
using NativeType = Zenlelia.ToNative.Types.Type;
using ClientType = Zenlelia.ToClient.Types.Type;

namespace GallaVanStub
{
	class StubError : Exception
	{
		public readonly int Code;

		public StubError(int code, string message) : base(message)
		{
			Code = code;
		}
	}

	class Entry
	{
		public string Name;
		public byte[] Data;
		public bool Deflated;
		public DateTimeOffset Time;
	}

	class Doc
	{
		public string Name;
		public byte[] Data;
		public int Index;
		public bool Deflated;
		public readonly Dictionary<int, string> Options = new Dictionary<int, string>();
		public readonly List<Hilite> Hilites = new List<Hilite>();

		public Doc(string name, byte[] data)
		{
			Name = name;
			Data = data;
		}

		public bool IsZip { get { return Starts("PK\u0003\u0004"); } }
		public bool IsPdf { get { return Starts("%PDF"); } }

		bool Starts(string magic)
		{
			return Data.Length >= magic.Length && Encoding.ASCII.GetString(Data, 0, magic.Length) == magic;
		}
	}

	class Export
	{
		public Doc Doc;
		public int IoId;
		public readonly List<StringKeyValuePair> Pairs = new List<StringKeyValuePair>();
		public readonly List<EXRedactText> Redactions = new List<EXRedactText>();
	}

	static class Program
	{
		const int Chunk = 65536;
		static Stream input;
		static Stream output;
		static readonly Dictionary<long, object> handles = new Dictionary<long, object>();
		static readonly Dictionary<int, string> globalOptions = new Dictionary<int, string>();
		static readonly Dictionary<string, string> stampImages = new Dictionary<string, string>();
		static readonly Queue<ToNative> pending = new Queue<ToNative>();
		static long nextHandle = 1;

		static int Main()
		{
			input = Console.OpenStandardInput();
			output = Console.OpenStandardOutput();
			int delay;
			int.TryParse(Environment.GetEnvironmentVariable("GallaVanStubDelay"), out delay);
			try
			{
				Send(new ToClient { Type = ClientType.Imhere, ImHere = new ImHere { ProcessId = Process.GetCurrentProcess().Id } });
				while (true)
				{
					ToNative request = pending.Count > 0 ? pending.Dequeue() : Receive();
					if (request == null || request.Type == NativeType.Exit)
					{
						return 0;
					}
					if (delay > 0)
					{
						Thread.Sleep(delay);
					}
					try
					{
						Answer(request);
					}
					catch (StubError e)
					{
						Send(new ToClient { Type = ClientType.Errorresponse, ErrorResponse = new ErrorResponse { Code = e.Code, Error = GallaVanSccErr.forId(e.Code).ToString(), Message = e.Message } });
					}
				}
			}
			catch (IOException)
			{
				// The library closed the pipes.
				return 1;
			}
		}

		static void Answer(ToNative request)
		{
			switch (request.Type)
			{
			case NativeType.Ready:
				Send(new ToClient { Type = ClientType.Ready });
				break;
			case NativeType.Coreversioninfo:
				string exe = typeof(Program).Assembly.Location;
				DateTime built = File.GetLastWriteTimeUtc(exe);
				Send(new ToClient { Type = ClientType.Coreversionresponse, VersionInformation = new CoreVersionInfo { StrVersion = typeof(Program).Assembly.GetName().Version.ToString(), BuildDate = built.ToString("yyyy-MM-dd"), BuildTime = built.ToString("HH:mm:ss") } });
				break;
			case NativeType.Daopendocument:
				SendHandle(ClientType.Daopendocumentresponse, ReadSource(request.DaOpenDocument.IoId));
				break;
			case NativeType.Daopennextdocument:
				Doc next = ReadSource(request.DaOpenNextDocument.IoId);
				Doc doc = Get<Doc>(request.DaOpenNextDocument.Handle);
				doc.Name = next.Name;
				doc.Data = next.Data;
				SendOk();
				break;
			case NativeType.Daclosedocument:
			case NativeType.Daclosetreerecord:
				Close<Doc>(request.JustHandle.Handle);
				break;
			case NativeType.Dagetfileid:
				doc = Get<Doc>(request.JustHandle.Handle);
				Send(new ToClient { Type = ClientType.Dagetfileidresponse, DaGetFileIdResponse = new DAGetFileIdResponse { FileId = FileId(doc), RawFileId = RawFileId(doc) } });
				break;
			case NativeType.Dasetoption:
				SetOption(request.DaSetOption);
				SendOk();
				break;
			case NativeType.Exopenexport:
				SendHandle(ClientType.Exopenexportresponse, new Export { Doc = Get<Doc>(request.ExOpenExport.Handle), IoId = request.ExOpenExport.IoId });
				break;
			case NativeType.Exaddkeyvaluepairs:
				Get<Export>(request.ExAddKeyValuePairs.Handle).Pairs.AddRange(request.ExAddKeyValuePairs.StringPairs);
				SendOk();
				break;
			case NativeType.Exrunexport:
				RunExport(request.ExRunExport);
				break;
			case NativeType.Excloseexport:
				Close<Export>(request.JustHandle.Handle);
				break;
			case NativeType.Excountpages:
				long pages = Pages(DocOf(request.ExCountPages.Handle)).Length;
				Send(new ToClient { Type = ClientType.Excountpagesresponse, ExCountPagesResponse = new EXCountPagesResponse { DwPageCount = pages } });
				break;
			case NativeType.Dasaveinputobject:
				doc = Get<Doc>(request.DaSaveInputObject.Handle);
				Send(new ToClient { Type = ClientType.Iodata, IoData = new IOData { IoId = request.DaSaveInputObject.IoId, Count = doc.Data.Length } }, doc.Data);
				Send(new ToClient { Type = ClientType.Iodataeof, IoDataEof = new IODataEof { IoId = request.DaSaveInputObject.IoId } });
				SendOk();
				break;
			case NativeType.Dagettree:
				DAGetTreeResponse tree = new DAGetTreeResponse();
				tree.TreeNodes.Add(Entries(Get<Doc>(request.JustHandle.Handle)).Select(Node));
				Send(new ToClient { Type = ClientType.Dagettreeresponse, DaGetTreeResponse = tree });
				break;
			case NativeType.Dasavetreerecord:
				DASaveTreeRecord save = request.DaSaveTreeRecord;
				Entry entry = EntryAt(Get<Doc>(save.Handle), save.IsRandom ? save.Data1 : save.Record);
				WriteSink(save.IoId, entry.Data);
				Send(new ToClient { Type = ClientType.Ok, DaTreeNode = Node(entry) });
				break;
			case NativeType.Daopentreerecord:
				DAOpenTreeRecord open = request.DaOpenTreeRecord;
				SendHandle(ClientType.Daopentreerecordresponse, Child(Get<Doc>(open.Handle), open.IsRandom ? open.Data1 : open.Record));
				break;
			case NativeType.Daopensubdocumentbyid:
				DAOpenSubdocumentById sub = request.DaOpenSubdocumentById;
				SendHandle(ClientType.Daopensubdocumentbyidresponse, Child(Get<Doc>(sub.Handle), sub.Id));
				break;
			case NativeType.Dagetobjectinfo:
				doc = Get<Doc>(request.JustHandle.Handle);
				Send(new ToClient { Type = ClientType.Dagetobjectinforesponse, DaGetObjectInfoResponse = new DAGetObjectInfoResponse { Name = doc.Name, FiId = FileId(doc), CompressionType = doc.Deflated ? 8 : 0, Flags = doc.Index } });
				break;
			case NativeType.Daopendocumentobject:
				DAOpenDocumentObject obj = request.DaOpenDocumentObject;
				if (obj.Type != 1)
				{
					throw new StubError(GallaVanSccErr.NO_SUCH_ITEM, "Object type " + obj.Type + " is not an archive entry");
				}
				SendHandle(ClientType.Daopendocumentresponse, Child(Get<Doc>(obj.Parent), (int) obj.Data1));
				break;
			case NativeType.Sethilites:
				DocOf(request.Hilites.Handle).Hilites.AddRange(request.Hilites.HiliteList);
				SendOk();
				break;
			case NativeType.Exapplyhilites:
				Hilites parsed;
				try
				{
					parsed = JsonParser.Default.Parse<Hilites>(request.ExApplyHilites.Json);
				}
				catch (Exception e) when (e is InvalidJsonException || e is InvalidProtocolBufferException)
				{
					throw new StubError(GallaVanSccErr.BAD_DATA, e.Message);
				}
				Get<Export>(request.ExApplyHilites.Handle).Doc.Hilites.AddRange(parsed.HiliteList);
				SendOk();
				break;
			case NativeType.Sethilitestampimages:
				DocOf(request.HiliteStampImages.Handle);
				foreach (HiliteStampImage image in request.HiliteStampImages.ImageList)
				{
					stampImages[image.StampName] = image.Type == HiliteStampImage.Types.HiliteStampImageType.File
						? ReadFile(image.IoId).Length + "-byte image" : image.Url;
				}
				SendOk();
				break;
			case NativeType.Exredacttext:
				Get<Export>(request.ExRedactText.Handle).Redactions.Add(request.ExRedactText);
				SendOk();
				break;
			default:
				throw new StubError(GallaVanSccErr.BAD_REQUEST, "Request " + request.Type + " is not supported");
			}
		}

		// ---- documents and archives

		static T Get<T>(long handle) where T : class
		{
			object found;
			if (!handles.TryGetValue(handle, out found) || !(found is T))
			{
				throw new StubError(GallaVanSccErr.BAD_HANDLE, "No " + typeof(T).Name.ToLower() + " has handle " + handle);
			}
			return (T) found;
		}

		static void Close<T>(long handle) where T : class
		{
			Get<T>(handle);
			handles.Remove(handle);
			SendOk();
		}

		static Doc DocOf(long handle)
		{
			Export export = handles.ContainsKey(handle) ? handles[handle] as Export : null;
			return export != null ? export.Doc : Get<Doc>(handle);
		}

		static int FileId(Doc doc)
		{
			return doc.IsZip ? 1300 : doc.IsPdf ? 1200 : 1100;
		}

		static int RawFileId(Doc doc)
		{
			if (doc.IsZip)
			{
				return 1300 + doc.Data[4];
			}
			if (doc.IsPdf)
			{
				return 1200 + (doc.Data.Length > 7 && char.IsDigit((char) doc.Data[7]) ? doc.Data[7] - '0' : 0);
			}
			return doc.Data.Length >= 3 && doc.Data[0] == 0xEF && doc.Data[1] == 0xBB && doc.Data[2] == 0xBF ? 1101 : 1100;
		}

		static List<Entry> Entries(Doc doc)
		{
			if (!doc.IsZip)
			{
				throw new StubError(GallaVanSccErr.NOT_ARCHIVE, doc.Name + " is not an archive");
			}
			List<Entry> entries = new List<Entry>();
			using (ZipArchive zip = new ZipArchive(new MemoryStream(doc.Data), ZipArchiveMode.Read))
			{
				foreach (ZipArchiveEntry zipEntry in zip.Entries)
				{
					MemoryStream data = new MemoryStream();
					using (Stream stream = zipEntry.Open())
					{
						stream.CopyTo(data);
					}
					entries.Add(new Entry { Name = zipEntry.FullName, Data = data.ToArray(), Deflated = zipEntry.CompressedLength != zipEntry.Length, Time = zipEntry.LastWriteTime });
				}
			}
			return entries;
		}

		static Entry EntryAt(Doc doc, int index)
		{
			List<Entry> entries = Entries(doc);
			if (index < 0 || index >= entries.Count)
			{
				throw new StubError(GallaVanSccErr.NO_SUCH_ITEM, doc.Name + " has no entry " + index);
			}
			return entries[index];
		}

		static Doc Child(Doc parent, int index)
		{
			Entry entry = EntryAt(parent, index);
			return new Doc(entry.Name, entry.Data) { Index = index, Deflated = entry.Deflated };
		}

		static DATreeNode Node(Entry entry)
		{
			return new DATreeNode { Name = entry.Name, Size = entry.Data.Length, Time = (int) entry.Time.ToUnixTimeSeconds(), IsDirectory = entry.Name.EndsWith("/") };
		}

		static string Text(Doc doc)
		{
			if (doc.IsZip)
			{
				return string.Join("\n", Entries(doc).Select(e => e.Name + " (" + e.Data.Length + " bytes)"));
			}
			if (doc.IsPdf)
			{
				string[] objects = Regex.Split(Encoding.GetEncoding("ISO-8859-1").GetString(doc.Data), @"/Type\s*/Page\b(?!s)");
				return string.Join("\f", objects.Skip(1).Select(o => string.Join(" ", Regex.Matches(o, @"\(([^)]*)\)").Cast<Match>().Select(m => m.Groups[1].Value))));
			}
			return new UTF8Encoding(false).GetString(doc.Data).TrimStart('\uFEFF');
		}

		static string[] Pages(Doc doc)
		{
			return Text(doc).Split('\f');
		}

		// ---- options and export

		static void SetOption(DASetOption option)
		{
			Dictionary<int, string> options = option.Handle == 0 ? globalOptions : DocOf(option.Handle).Options;
			if (option.Type == DASetOption.Types.OptionType.File)
			{
				options[option.Id] = Encoding.UTF8.GetString(ReadFile(option.IoId));
				return;
			}
			DASetOption data = option.Clone();
			data.Handle = 0;
			data.Id = 0;
			data.Type = DASetOption.Types.OptionType.DefaultOptionType;
			options[option.Id] = data.ToString();
		}

		static void RunExport(EXRunExport run)
		{
			Export export = Get<Export>(run.Handle);
			Doc doc = export.Doc;
			Dictionary<int, string> options = new Dictionary<int, string>(globalOptions);
			foreach (KeyValuePair<int, string> option in doc.Options)
			{
				options[option.Key] = option.Value;
			}
			StringBuilder result = new StringBuilder();
			string template;
			if (options.TryGetValue(3, out template))
			{
				result.AppendLine(Expand(template, OpenFileCallback.Types.FileType.Template, null));
			}
			foreach (KeyValuePair<int, string> option in options.Where(o => o.Key != 3).OrderBy(o => o.Key))
			{
				result.AppendLine("option " + option.Key + ": " + option.Value);
			}
			foreach (StringKeyValuePair pair in export.Pairs)
			{
				result.AppendLine(pair.Key + ": " + pair.Value);
			}
			if (doc.IsZip)
			{
				ExportEntries(doc, result);
			}
			else if (doc.IsPdf)
			{
				ExportPdfCopy(doc);
			}
			string[] pages = Marked(Text(doc), doc.Hilites, export.Redactions).Split('\f');
			for (int page = 1; page <= pages.Length; page++)
			{
				result.AppendLine("--- page " + page + " ---");
				Send(new ToClient { Type = ClientType.Newpagecallback, NewPageCallback = new NewPageCallback { DwPageNumber = page } });
				foreach (MarginTextItem margin in Expect(NativeType.Newpagecallbackresponse).NewPageCallbackResponse.Margintexts)
				{
					result.AppendLine("margin " + margin.Location + ": " + margin.Text);
				}
				List<string> notes = new List<string>();
				result.AppendLine(Expand(pages[page - 1], OpenFileCallback.Types.FileType.Input, notes));
				Send(new ToClient { Type = ClientType.Pageinfocallback, PageInfoCallback = new PageInfoCallback { DwPageNumber = page, BHidden = notes.Remove("@hidden"), Slidenotes = string.Join("\n", notes) } });
				foreach (Hilite hilite in doc.Hilites)
				{
					if (hilite.Area != null && hilite.Area.Section == page - 1)
					{
						result.AppendLine("area " + hilite.Area.Left + "," + hilite.Area.Top + " " + hilite.Area.Width + "x" + hilite.Area.Height);
					}
					if (hilite.Stamp != null && hilite.Stamp.Section == page - 1)
					{
						string image;
						stampImages.TryGetValue(hilite.Stamp.StampName, out image);
						result.AppendLine("stamp " + hilite.Stamp.StampName + ": " + (image ?? "no image"));
					}
				}
			}
			WriteSink(export.IoId, Encoding.UTF8.GetBytes(result.ToString()));
			if (run.RunAndClose)
			{
				handles.Remove(run.Handle);
				return;
			}
			Send(new ToClient { Type = ClientType.Exrunexportresponse, ExRunExportResponse = new EXRunExportResponse { DwPageCount = pages.Length } });
		}

		/// <summary>
		/// Marks text hilites and replaces redacted ranges, from the last position back.
		/// </summary>
		static string Marked(string text, List<Hilite> hilites, List<EXRedactText> redactions)
		{
			var ranges = hilites.Where(h => h.Text != null).Select(h => new { Start = h.Text.StartACC, End = h.Text.EndACC, Label = (string) null })
				.Concat(redactions.Select(r => new { Start = r.StartACC, End = r.EndACC, Label = r.Label }))
				.Where(r => r.Start >= 0 && r.Start < r.End && r.End <= text.Length)
				.OrderByDescending(r => r.Start);
			StringBuilder marked = new StringBuilder(text);
			foreach (var range in ranges)
			{
				int start = (int) range.Start, length = (int) (range.End - range.Start);
				string replacement = range.Label ?? "[[" + text.Substring(start, length) + "]]";
				marked.Remove(start, length).Insert(start, replacement);
			}
			return marked.ToString();
		}

		/// <summary>
		/// Replaces the directive lines of a text; notes and the hidden mark go to notes when given.
		/// </summary>
		static string Expand(string text, OpenFileCallback.Types.FileType fileType, List<string> notes)
		{
			List<string> lines = new List<string>();
			foreach (string line in text.Split('\n'))
			{
				if (line.StartsWith("@include "))
				{
					string name = line.Substring(9).Trim();
					OpenFileCallback.Types.FileType type = fileType == OpenFileCallback.Types.FileType.Input && Path.IsPathRooted(name) ? OpenFileCallback.Types.FileType.Path : fileType;
					Send(new ToClient { Type = ClientType.Openfilecallback, OpenFileCallback = new OpenFileCallback { FileType = type, FileName = name } });
					OpenFileResponse opened = Expect(NativeType.Openfileresponse).OpenFileResponse;
					lines.Add(opened.WasHandled ? Encoding.UTF8.GetString(ReadFile(opened.IoId)) : "[" + name + " not found]");
				}
				else if (notes != null && line.StartsWith("@note "))
				{
					notes.Add(line.Substring(6).Trim());
				}
				else if (notes != null && line.Trim() == "@hidden")
				{
					notes.Add("@hidden");
				}
				else
				{
					lines.Add(line);
				}
			}
			return string.Join("\n", lines);
		}

		static void ExportEntries(Doc doc, StringBuilder result)
		{
			List<Entry> entries = Entries(doc);
			for (int index = 0; index < entries.Count; index++)
			{
				Entry entry = entries[index];
				if (entry.Name.EndsWith("/"))
				{
					continue;
				}
				Send(new ToClient { Type = ClientType.Createnewfilecallback, CreateNewFileCallback = new CreateNewFileCallback { OutputId = index + 1, Association = Association.Child, Path = entry.Name } });
				CreateNewFileResponse created = Expect(NativeType.Createnewfileresponse).CreateNewFileResponse;
				string path = entry.Name, url = "";
				if (created.UseDefaults)
				{
					string folder = Path.Combine(Path.GetTempPath(), "GallaVanStub-" + Process.GetCurrentProcess().Id);
					Directory.CreateDirectory(folder);
					path = Path.Combine(folder, index + "-" + Path.GetFileName(entry.Name));
					File.WriteAllBytes(path, entry.Data);
				}
				else
				{
					WriteSink(created.IoId, entry.Data);
					url = created.Url;
				}
				Send(new ToClient { Type = ClientType.Newfileinfocallback, NewFileInfoCallback = new NewFileInfoCallback { OutputId = index + 1, Association = Association.Child, Path = path, Url = url } });
				result.AppendLine("file " + entry.Name + ": " + path);
			}
		}

		static void ExportPdfCopy(Doc doc)
		{
			Send(new ToClient { Type = ClientType.Createnewtempfilecallback });
			int ioId = Expect(NativeType.Createnewtempfileresponse).CreateNewTempFileResponse.IoId;
			if (ioId != 0)
			{
				WriteSink(ioId, doc.Data);
				return;
			}
			string temp = Path.GetTempFileName();
			File.WriteAllBytes(temp, doc.Data);
			Send(new ToClient { Type = ClientType.Newtempfileinfocallback, NewTempFileInfoCallback = new NewTempFileInfoCallback { Path = temp } });
		}

		// ---- the library's IO objects

		static Doc ReadSource(int ioId)
		{
			Send(new ToClient { Type = ClientType.Iogetfileinfo, JustIoId = new JustIoId { IoId = ioId } });
			IOGetFileInfoResponse info = Expect(NativeType.Iogetfileinforesponse).IoGetFileInfoResponse;
			byte[] data = ReadFile(ioId);
			if (data.Length == 0)
			{
				throw new StubError(GallaVanSccErr.EMPTY_FILE, (info.ContainsName ? info.Name : "The source") + " is empty");
			}
			return new Doc(info.ContainsName ? info.Name : "", data);
		}

		static byte[] ReadFile(int ioId)
		{
			Send(new ToClient { Type = ClientType.Iogetfilesize, JustIoId = new JustIoId { IoId = ioId } });
			long size = Expect(NativeType.Iogetfilesizeresponse).IoGetFileSizeResponse.Size;
			MemoryStream data = new MemoryStream();
			while (data.Length < size)
			{
				Send(new ToClient { Type = ClientType.Ioreadbytes, IoReadBytes = new IOReadBytes { IoId = ioId, Position = data.Length, Count = (int) Math.Min(Chunk, size - data.Length) } });
				int count = Expect(NativeType.Iodata).IoData.Count;
				if (count == 0)
				{
					break;
				}
				data.Write(ReadExactly(count), 0, count);
			}
			return data.ToArray();
		}

		static void WriteSink(int ioId, byte[] data)
		{
			Send(new ToClient { Type = ClientType.Ioopen, JustIoId = new JustIoId { IoId = ioId } });
			for (int position = 0; position < data.Length; position += Chunk)
			{
				int count = Math.Min(Chunk, data.Length - position);
				Send(new ToClient { Type = ClientType.Iowritebytes, IoWriteBytes = new IOWriteBytes { IoId = ioId, Position = position, Count = count } }, data.Skip(position).Take(count).ToArray());
			}
			Send(new ToClient { Type = ClientType.Iodataeof, IoDataEof = new IODataEof { IoId = ioId } });
		}

		// ---- framing

		static void SendOk()
		{
			Send(new ToClient { Type = ClientType.Ok });
		}

		static void SendHandle(ClientType type, object target)
		{
			long handle = nextHandle++;
			handles[handle] = target;
			Send(new ToClient { Type = type, JustHandle = new JustHandle { Handle = handle } });
		}

		static void Send(ToClient message, byte[] payload = null)
		{
			byte[] body = message.ToByteArray();
			byte[] header = { 0xBF, (byte) body.Length, (byte) (body.Length >> 8), (byte) (body.Length >> 16), (byte) (body.Length >> 24) };
			output.Write(header, 0, header.Length);
			output.Write(body, 0, body.Length);
			if (payload != null)
			{
				output.Write(payload, 0, payload.Length);
			}
			output.Flush();
		}

		/// <summary>
		/// The next message, or null when the library has closed the pipe.
		/// </summary>
		static ToNative Receive()
		{
			int mark = input.ReadByte();
			if (mark < 0)
			{
				return null;
			}
			if (mark != 0xBF)
			{
				throw new IOException("Unexpected marker " + mark);
			}
			byte[] length = ReadExactly(4);
			return ToNative.Parser.ParseFrom(ReadExactly(length[0] | length[1] << 8 | length[2] << 16 | length[3] << 24));
		}

		/// <summary>
		/// The next message of the type. A request that comes first, as after a run-and-close
		/// export, whose callbacks the library answers only in its next request, waits its turn.
		/// </summary>
		static ToNative Expect(NativeType type)
		{
			ToNative message;
			while ((message = Receive()) != null && message.Type != type)
			{
				pending.Enqueue(message);
			}
			if (message == null)
			{
				throw new IOException("The library closed the pipe while " + type + " was expected");
			}
			return message;
		}

		static byte[] ReadExactly(int count)
		{
			byte[] bytes = new byte[count];
			for (int total = 0, read; total < count; total += read)
			{
				if ((read = input.Read(bytes, total, count - total)) == 0)
				{
					throw new IOException("The library closed the pipe");
				}
			}
			return bytes;
		}
	}
}
