/*
 * Models the server-to-client message as a protobuf message: one Type enum value plus twenty-three
 * optional nested message payloads, each held as a reference where null means absent.
 * Serialization runs from WriteTo through WriteRawMessage into InternalWriteTo, which emits the
 * set fields in ascending field-number order and then any preserved unknown fields; CalculateSize
 * counts exactly those bytes. Parsing runs from Parser or MergeFrom(CodedInputStream) through
 * ReadRawMessage into InternalMergeFrom, which dispatches on each wire tag and keeps unrecognized
 * tags in _unknownFields so they survive a round trip. Equals, GetHashCode, the copy constructor,
 * MergeFrom(ToClient), the writer, the sizer and the reader all walk the same field list, so a new
 * field must be added to every one of them. Nothing in the class ties the Type value to which
 * payloads are set, and several payloads may be present at once.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlelia {

  /// <summary>
  /// Server -> Client
  /// </summary>
  public sealed class ToClient : pb::IMessage<ToClient>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory lambda builds a new empty ToClient for each parse, so parsing
    /// through it never alters an existing message.
    /// </summary>
    private static readonly pb::MessageParser<ToClient> _parser = new pb::MessageParser<ToClient>(() => new ToClient());
    /// <summary>
    /// Holds wire fields whose tags this class does not recognize. It stays null until the first
    /// such field arrives and is written after all known fields, so unknown data survives a
    /// parse-and-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Usual entry point for decoding, for example ToClient.Parser.ParseFrom(bytes), which returns
    /// a new message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<ToClient> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 selects the second message type in the ZenleLiaReflection file descriptor. The
      // index is positional, so it names this message only while the declaration order in that
      // schema stays the same.
      get { return global::Zenlelia.ZenleLiaReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface implementation, so code that holds only an IMessage reaches the same
      // static descriptor.
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves Type at Default (0) and every payload null, which is the empty message; it serializes
    /// to zero bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ToClient() {
    }

    /// <summary>
    /// Used by Clone. It copies every field so that the new instance can be changed without
    /// affecting this one at the top level.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ToClient(ToClient other) : this() {
      // The enum is a value type, so plain assignment copies it.
      type_ = other.type_;
      // Each payload is copied through its own Clone rather than shared, and an unset (null)
      // payload stays unset in the copy. The same pattern repeats for every field down to the
      // redaction payload.
      imHere_ = other.imHere_ != null ? other.imHere_.Clone() : null;
      caContent_ = other.caContent_ != null ? other.caContent_.Clone() : null;
      createNewFileCallback_ = other.createNewFileCallback_ != null ? other.createNewFileCallback_.Clone() : null;
      daGetTreeResponse_ = other.daGetTreeResponse_ != null ? other.daGetTreeResponse_.Clone() : null;
      justHandle_ = other.justHandle_ != null ? other.justHandle_.Clone() : null;
      errorResponse_ = other.errorResponse_ != null ? other.errorResponse_.Clone() : null;
      daGetFileIdResponse_ = other.daGetFileIdResponse_ != null ? other.daGetFileIdResponse_.Clone() : null;
      justIoId_ = other.justIoId_ != null ? other.justIoId_.Clone() : null;
      ioReadBytes_ = other.ioReadBytes_ != null ? other.ioReadBytes_.Clone() : null;
      daTreeNode_ = other.daTreeNode_ != null ? other.daTreeNode_.Clone() : null;
      ioData_ = other.ioData_ != null ? other.ioData_.Clone() : null;
      ioDataEof_ = other.ioDataEof_ != null ? other.ioDataEof_.Clone() : null;
      ioWriteBytes_ = other.ioWriteBytes_ != null ? other.ioWriteBytes_.Clone() : null;
      openFileCallback_ = other.openFileCallback_ != null ? other.openFileCallback_.Clone() : null;
      exRunExportResponse_ = other.exRunExportResponse_ != null ? other.exRunExportResponse_.Clone() : null;
      daGetObjectInfoResponse_ = other.daGetObjectInfoResponse_ != null ? other.daGetObjectInfoResponse_.Clone() : null;
      newFileInfoCallback_ = other.newFileInfoCallback_ != null ? other.newFileInfoCallback_.Clone() : null;
      exCountPagesResponse_ = other.exCountPagesResponse_ != null ? other.exCountPagesResponse_.Clone() : null;
      newPageCallback_ = other.newPageCallback_ != null ? other.newPageCallback_.Clone() : null;
      pageInfoCallback_ = other.pageInfoCallback_ != null ? other.pageInfoCallback_.Clone() : null;
      versionInformation_ = other.versionInformation_ != null ? other.versionInformation_.Clone() : null;
      newTempFileInfoCallback_ = other.newTempFileInfoCallback_ != null ? other.newTempFileInfoCallback_.Clone() : null;
      exPageNumHasRedaction_ = other.exPageNumHasRedaction_ != null ? other.exPageNumHasRedaction_.Clone() : null;
      // Preserved unknown data is duplicated as well, so serializing the copy emits the same extra
      // bytes as the original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ToClient Clone() {
      // The result compares equal to this instance by Equals until one of the two is modified.
      return new ToClient(this);
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    /// <summary>
    /// Field 1 is written as a varint with tag 1 &lt;&lt; 3 | 0 = 8. Its default is 0 (Default),
    /// which is never written and never hashed, so an unset Type and an explicit Default cannot be
    /// told apart after a round trip.
    /// </summary>
    private global::Zenlelia.ToClient.Types.Type type_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.ToClient.Types.Type Type {
      get { return type_; }
      set {
        // There is no validation. Any enum value, including an integer with no named member, is
        // stored and later written as that integer.
        type_ = value;
      }
    }

    /// <summary>Field number for the "im_here" field.</summary>
    public const int ImHereFieldNumber = 2;
    /// <summary>
    /// From here on the payload fields are plain references. The setter stores the given object
    /// without copying it, so later changes to that object show up in this message.
    /// </summary>
    private global::Zenlelia.ImHere imHere_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.ImHere ImHere {
      get { return imHere_; }
      set {
        // Assigning null clears the payload, and InternalWriteTo and CalculateSize then skip it.
        imHere_ = value;
      }
    }

    /// <summary>Field number for the "ca_content" field.</summary>
    public const int CaContentFieldNumber = 3;
    private global::Zenlelia.CAContent caContent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.CAContent CaContent {
      get { return caContent_; }
      set {
        caContent_ = value;
      }
    }

    /// <summary>Field number for the "create_new_file_callback" field.</summary>
    public const int CreateNewFileCallbackFieldNumber = 4;
    /// <summary>
    /// Field 4 uses tag 4 &lt;&lt; 3 | 2 = 34. Wire type 2 (length-delimited) is used by every
    /// nested-message field in this class.
    /// </summary>
    private global::Zenlelia.CreateNewFileCallback createNewFileCallback_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.CreateNewFileCallback CreateNewFileCallback {
      get { return createNewFileCallback_; }
      set {
        createNewFileCallback_ = value;
      }
    }

    /// <summary>Field number for the "da_get_tree_response" field.</summary>
    public const int DaGetTreeResponseFieldNumber = 5;
    private global::Zenlelia.DAGetTreeResponse daGetTreeResponse_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.DAGetTreeResponse DaGetTreeResponse {
      get { return daGetTreeResponse_; }
      set {
        daGetTreeResponse_ = value;
      }
    }

    /// <summary>Field number for the "just_handle" field.</summary>
    public const int JustHandleFieldNumber = 6;
    private global::Zenlelia.JustHandle justHandle_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.JustHandle JustHandle {
      get { return justHandle_; }
      set {
        justHandle_ = value;
      }
    }

    /// <summary>Field number for the "error_response" field.</summary>
    public const int ErrorResponseFieldNumber = 7;
    /// <summary>
    /// Field 7 uses tag 7 &lt;&lt; 3 | 2 = 58.
    /// </summary>
    private global::Zenlelia.ErrorResponse errorResponse_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.ErrorResponse ErrorResponse {
      get { return errorResponse_; }
      set {
        errorResponse_ = value;
      }
    }

    /// <summary>Field number for the "da_get_file_id_response" field.</summary>
    public const int DaGetFileIdResponseFieldNumber = 8;
    private global::Zenlelia.DAGetFileIdResponse daGetFileIdResponse_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.DAGetFileIdResponse DaGetFileIdResponse {
      get { return daGetFileIdResponse_; }
      set {
        daGetFileIdResponse_ = value;
      }
    }

    /// <summary>Field number for the "just_io_id" field.</summary>
    public const int JustIoIdFieldNumber = 9;
    /// <summary>
    /// Field 9 uses tag 9 &lt;&lt; 3 | 2 = 74.
    /// </summary>
    private global::Zenlelia.JustIoId justIoId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.JustIoId JustIoId {
      get { return justIoId_; }
      set {
        justIoId_ = value;
      }
    }

    /// <summary>Field number for the "io_read_bytes" field.</summary>
    public const int IoReadBytesFieldNumber = 10;
    private global::Zenlelia.IOReadBytes ioReadBytes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.IOReadBytes IoReadBytes {
      get { return ioReadBytes_; }
      set {
        ioReadBytes_ = value;
      }
    }

    /// <summary>Field number for the "da_tree_node" field.</summary>
    public const int DaTreeNodeFieldNumber = 11;
    private global::Zenlelia.DATreeNode daTreeNode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.DATreeNode DaTreeNode {
      get { return daTreeNode_; }
      set {
        daTreeNode_ = value;
      }
    }

    /// <summary>Field number for the "io_data" field.</summary>
    public const int IoDataFieldNumber = 12;
    /// <summary>
    /// Field 12 uses tag 98, the last tag before the first gap (99 to 105) in the parser's accepted
    /// range.
    /// </summary>
    private global::Zenlelia.IOData ioData_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.IOData IoData {
      get { return ioData_; }
      set {
        ioData_ = value;
      }
    }

    /// <summary>Field number for the "io_data_eof" field.</summary>
    public const int IoDataEofFieldNumber = 13;
    /// <summary>
    /// Field 13 uses tag 106, where the parser's second accepted range starts.
    /// </summary>
    private global::Zenlelia.IODataEof ioDataEof_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.IODataEof IoDataEof {
      get { return ioDataEof_; }
      set {
        ioDataEof_ = value;
      }
    }

    /// <summary>Field number for the "io_write_bytes" field.</summary>
    public const int IoWriteBytesFieldNumber = 14;
    private global::Zenlelia.IOWriteBytes ioWriteBytes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.IOWriteBytes IoWriteBytes {
      get { return ioWriteBytes_; }
      set {
        ioWriteBytes_ = value;
      }
    }

    /// <summary>Field number for the "open_file_callback" field.</summary>
    public const int OpenFileCallbackFieldNumber = 15;
    /// <summary>
    /// Field 15 is the highest field whose tag still fits in one varint byte: 15 &lt;&lt; 3 | 2 =
    /// 122, which is below 128.
    /// </summary>
    private global::Zenlelia.OpenFileCallback openFileCallback_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.OpenFileCallback OpenFileCallback {
      get { return openFileCallback_; }
      set {
        openFileCallback_ = value;
      }
    }

    /// <summary>Field number for the "ex_run_export_response" field.</summary>
    public const int ExRunExportResponseFieldNumber = 16;
    /// <summary>
    /// Fields 16 and above need a two-byte tag. 16 &lt;&lt; 3 | 2 = 130 exceeds 127, so it is
    /// encoded as the bytes 130 and 1. This is why the write and size code treat fields 16 to 24
    /// differently.
    /// </summary>
    private global::Zenlelia.EXRunExportResponse exRunExportResponse_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.EXRunExportResponse ExRunExportResponse {
      get { return exRunExportResponse_; }
      set {
        exRunExportResponse_ = value;
      }
    }

    /// <summary>Field number for the "da_get_object_info_response" field.</summary>
    public const int DaGetObjectInfoResponseFieldNumber = 17;
    private global::Zenlelia.DAGetObjectInfoResponse daGetObjectInfoResponse_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.DAGetObjectInfoResponse DaGetObjectInfoResponse {
      get { return daGetObjectInfoResponse_; }
      set {
        daGetObjectInfoResponse_ = value;
      }
    }

    /// <summary>Field number for the "new_file_info_callback" field.</summary>
    public const int NewFileInfoCallbackFieldNumber = 18;
    private global::Zenlelia.NewFileInfoCallback newFileInfoCallback_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.NewFileInfoCallback NewFileInfoCallback {
      get { return newFileInfoCallback_; }
      set {
        newFileInfoCallback_ = value;
      }
    }

    /// <summary>Field number for the "ex_count_pages_response" field.</summary>
    public const int ExCountPagesResponseFieldNumber = 19;
    /// <summary>
    /// Field 19 uses tag 154, where the parser's third accepted range starts after the gap from 147
    /// to 153.
    /// </summary>
    private global::Zenlelia.EXCountPagesResponse exCountPagesResponse_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.EXCountPagesResponse ExCountPagesResponse {
      get { return exCountPagesResponse_; }
      set {
        exCountPagesResponse_ = value;
      }
    }

    /// <summary>Field number for the "new_page_callback" field.</summary>
    public const int NewPageCallbackFieldNumber = 20;
    private global::Zenlelia.NewPageCallback newPageCallback_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.NewPageCallback NewPageCallback {
      get { return newPageCallback_; }
      set {
        newPageCallback_ = value;
      }
    }

    /// <summary>Field number for the "page_info_callback" field.</summary>
    public const int PageInfoCallbackFieldNumber = 21;
    /// <summary>
    /// Field 21 uses tag 170, the end of the third accepted range. Tags 171 to 177 bypass the
    /// switch.
    /// </summary>
    private global::Zenlelia.PageInfoCallback pageInfoCallback_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.PageInfoCallback PageInfoCallback {
      get { return pageInfoCallback_; }
      set {
        pageInfoCallback_ = value;
      }
    }

    /// <summary>Field number for the "version_information" field.</summary>
    public const int VersionInformationFieldNumber = 22;
    /// <summary>
    /// Field 22 uses tag 22 &lt;&lt; 3 | 2 = 178, written as the bytes 178 and 1.
    /// </summary>
    private global::Zenlelia.CoreVersionInfo versionInformation_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.CoreVersionInfo VersionInformation {
      get { return versionInformation_; }
      set {
        versionInformation_ = value;
      }
    }

    /// <summary>Field number for the "new_temp_file_info_callback" field.</summary>
    public const int NewTempFileInfoCallbackFieldNumber = 23;
    private global::Zenlelia.NewTempFileInfoCallback newTempFileInfoCallback_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.NewTempFileInfoCallback NewTempFileInfoCallback {
      get { return newTempFileInfoCallback_; }
      set {
        newTempFileInfoCallback_ = value;
      }
    }

    /// <summary>Field number for the "ex_page_num_has_redaction" field.</summary>
    public const int ExPageNumHasRedactionFieldNumber = 24;
    /// <summary>
    /// Field 24 is the highest field number. Its tag, 194, is the upper bound of the parser's range
    /// test.
    /// </summary>
    private global::Zenlelia.EXPageHasRedaction exPageNumHasRedaction_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Zenlelia.EXPageHasRedaction ExPageNumHasRedaction {
      get { return exPageNumHasRedaction_; }
      set {
        exPageNumHasRedaction_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for an argument that is not a ToClient, and the typed overload
      // reports null as not equal.
      return Equals(other as ToClient);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ToClient other) {
      // Null is never equal. The same reference returns true at once, without comparing any
      // fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared in field-number order, stopping at the first difference. object.Equals
      // treats two nulls as equal and one null as unequal, and otherwise calls the payload's own
      // Equals, so equality is structural rather than by reference.
      if (Type != other.Type) return false;
      if (!object.Equals(ImHere, other.ImHere)) return false;
      if (!object.Equals(CaContent, other.CaContent)) return false;
      if (!object.Equals(CreateNewFileCallback, other.CreateNewFileCallback)) return false;
      if (!object.Equals(DaGetTreeResponse, other.DaGetTreeResponse)) return false;
      if (!object.Equals(JustHandle, other.JustHandle)) return false;
      if (!object.Equals(ErrorResponse, other.ErrorResponse)) return false;
      if (!object.Equals(DaGetFileIdResponse, other.DaGetFileIdResponse)) return false;
      if (!object.Equals(JustIoId, other.JustIoId)) return false;
      if (!object.Equals(IoReadBytes, other.IoReadBytes)) return false;
      if (!object.Equals(DaTreeNode, other.DaTreeNode)) return false;
      if (!object.Equals(IoData, other.IoData)) return false;
      if (!object.Equals(IoDataEof, other.IoDataEof)) return false;
      if (!object.Equals(IoWriteBytes, other.IoWriteBytes)) return false;
      if (!object.Equals(OpenFileCallback, other.OpenFileCallback)) return false;
      if (!object.Equals(ExRunExportResponse, other.ExRunExportResponse)) return false;
      if (!object.Equals(DaGetObjectInfoResponse, other.DaGetObjectInfoResponse)) return false;
      if (!object.Equals(NewFileInfoCallback, other.NewFileInfoCallback)) return false;
      if (!object.Equals(ExCountPagesResponse, other.ExCountPagesResponse)) return false;
      if (!object.Equals(NewPageCallback, other.NewPageCallback)) return false;
      if (!object.Equals(PageInfoCallback, other.PageInfoCallback)) return false;
      if (!object.Equals(VersionInformation, other.VersionInformation)) return false;
      if (!object.Equals(NewTempFileInfoCallback, other.NewTempFileInfoCallback)) return false;
      if (!object.Equals(ExPageNumHasRedaction, other.ExPageNumHasRedaction)) return false;
      // Unknown fields take part too. Two messages with identical known fields but different
      // preserved extra bytes are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in each present field's hash. Skipping a Type of 0 and null
      // payloads keeps the hash consistent with Equals, because unset fields always compare equal.
      // Example: with only Type = Errorresponse (7) set, the hash is 1 ^ 7 = 6, since an enum
      // hashes as its underlying Int32, whose hash is its value.
      int hash = 1;
      if (Type != 0) hash ^= Type.GetHashCode();
      if (imHere_ != null) hash ^= ImHere.GetHashCode();
      if (caContent_ != null) hash ^= CaContent.GetHashCode();
      if (createNewFileCallback_ != null) hash ^= CreateNewFileCallback.GetHashCode();
      if (daGetTreeResponse_ != null) hash ^= DaGetTreeResponse.GetHashCode();
      if (justHandle_ != null) hash ^= JustHandle.GetHashCode();
      if (errorResponse_ != null) hash ^= ErrorResponse.GetHashCode();
      if (daGetFileIdResponse_ != null) hash ^= DaGetFileIdResponse.GetHashCode();
      if (justIoId_ != null) hash ^= JustIoId.GetHashCode();
      if (ioReadBytes_ != null) hash ^= IoReadBytes.GetHashCode();
      if (daTreeNode_ != null) hash ^= DaTreeNode.GetHashCode();
      if (ioData_ != null) hash ^= IoData.GetHashCode();
      if (ioDataEof_ != null) hash ^= IoDataEof.GetHashCode();
      if (ioWriteBytes_ != null) hash ^= IoWriteBytes.GetHashCode();
      if (openFileCallback_ != null) hash ^= OpenFileCallback.GetHashCode();
      if (exRunExportResponse_ != null) hash ^= ExRunExportResponse.GetHashCode();
      if (daGetObjectInfoResponse_ != null) hash ^= DaGetObjectInfoResponse.GetHashCode();
      if (newFileInfoCallback_ != null) hash ^= NewFileInfoCallback.GetHashCode();
      if (exCountPagesResponse_ != null) hash ^= ExCountPagesResponse.GetHashCode();
      if (newPageCallback_ != null) hash ^= NewPageCallback.GetHashCode();
      if (pageInfoCallback_ != null) hash ^= PageInfoCallback.GetHashCode();
      if (versionInformation_ != null) hash ^= VersionInformation.GetHashCode();
      if (newTempFileInfoCallback_ != null) hash ^= NewTempFileInfoCallback.GetHashCode();
      if (exPageNumHasRedaction_ != null) hash ^= ExPageNumHasRedaction.GetHashCode();
      if (_unknownFields != null) {
        // Messages are mutable, so changing any field after using a message as a dictionary key
        // changes its hash.
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces JSON text through the library's diagnostic formatter, for logging and debugging.
      // It is not the wire form.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage routes into InternalWriteTo below through IBufferMessage. CalculateSize
      // gives the exact number of bytes this will emit.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each set field is emitted as its precomputed tag followed by its value, in ascending
      // field-number order. Example: Type = Errorresponse (7) alone produces the bytes 8 and 7.
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Type);
      }
      if (imHere_ != null) {
        output.WriteRawTag(18);
        // WriteMessage writes the nested message's length as a varint and then its body.
        output.WriteMessage(ImHere);
      }
      if (caContent_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(CaContent);
      }
      if (createNewFileCallback_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(CreateNewFileCallback);
      }
      if (daGetTreeResponse_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(DaGetTreeResponse);
      }
      if (justHandle_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(JustHandle);
      }
      if (errorResponse_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(ErrorResponse);
      }
      if (daGetFileIdResponse_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(DaGetFileIdResponse);
      }
      if (justIoId_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(JustIoId);
      }
      if (ioReadBytes_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(IoReadBytes);
      }
      if (daTreeNode_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(DaTreeNode);
      }
      if (ioData_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(IoData);
      }
      if (ioDataEof_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(IoDataEof);
      }
      if (ioWriteBytes_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(IoWriteBytes);
      }
      if (openFileCallback_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(OpenFileCallback);
      }
      if (exRunExportResponse_ != null) {
        // Two-byte tag for field 16. 130 in varint form is the low seven bits (2) with the
        // continuation bit set, giving 130, followed by 130 >> 7 = 1. Every field through 24
        // follows this pattern.
        output.WriteRawTag(130, 1);
        output.WriteMessage(ExRunExportResponse);
      }
      if (daGetObjectInfoResponse_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(DaGetObjectInfoResponse);
      }
      if (newFileInfoCallback_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(NewFileInfoCallback);
      }
      if (exCountPagesResponse_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(ExCountPagesResponse);
      }
      if (newPageCallback_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(NewPageCallback);
      }
      if (pageInfoCallback_ != null) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(PageInfoCallback);
      }
      if (versionInformation_ != null) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(VersionInformation);
      }
      if (newTempFileInfoCallback_ != null) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(NewTempFileInfoCallback);
      }
      if (exPageNumHasRedaction_ != null) {
        output.WriteRawTag(194, 1);
        output.WriteMessage(ExPageNumHasRedaction);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after all known fields, so they end up last in the output
        // whatever their original position.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // This must count exactly what InternalWriteTo writes, field for field. A tag costs 1 byte
      // for fields 1 to 15 and 2 bytes for fields 16 to 24.
      int size = 0;
      if (Type != 0) {
        // Example: Type = Expagehasredaction (32) is a one-byte varint, so this adds 1 + 1 = 2.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (imHere_ != null) {
        // ComputeMessageSize includes the nested length prefix. Example: an ImHere whose body is 5
        // bytes adds 1 (tag) + 1 (length 5) + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ImHere);
      }
      if (caContent_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CaContent);
      }
      if (createNewFileCallback_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CreateNewFileCallback);
      }
      if (daGetTreeResponse_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DaGetTreeResponse);
      }
      if (justHandle_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(JustHandle);
      }
      if (errorResponse_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ErrorResponse);
      }
      if (daGetFileIdResponse_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DaGetFileIdResponse);
      }
      if (justIoId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(JustIoId);
      }
      if (ioReadBytes_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IoReadBytes);
      }
      if (daTreeNode_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DaTreeNode);
      }
      if (ioData_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IoData);
      }
      if (ioDataEof_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IoDataEof);
      }
      if (ioWriteBytes_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IoWriteBytes);
      }
      if (openFileCallback_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(OpenFileCallback);
      }
      if (exRunExportResponse_ != null) {
        // Example: a 200-byte body needs a two-byte length prefix, because 200 is above 127, so
        // this adds 2 + 2 + 200 = 204.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExRunExportResponse);
      }
      if (daGetObjectInfoResponse_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DaGetObjectInfoResponse);
      }
      if (newFileInfoCallback_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(NewFileInfoCallback);
      }
      if (exCountPagesResponse_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExCountPagesResponse);
      }
      if (newPageCallback_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(NewPageCallback);
      }
      if (pageInfoCallback_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PageInfoCallback);
      }
      if (versionInformation_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VersionInformation);
      }
      if (newTempFileInfoCallback_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(NewTempFileInfoCallback);
      }
      if (exPageNumHasRedaction_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExPageNumHasRedaction);
      }
      if (_unknownFields != null) {
        // The unknown set counts its own tags and values, matching what WriteTo emits for it.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ToClient other) {
      // Merging null is a no-op and leaves this message unchanged.
      if (other == null) {
        return;
      }
      // A nonzero Type in other overwrites this one. A Default (0) in other never clears a Type
      // already set here.
      if (other.Type != 0) {
        Type = other.Type;
      }
      if (other.imHere_ != null) {
        // A missing target payload is created empty and then merged into, so this message never
        // takes other's payload instance. An existing target is merged into rather than replaced.
        if (imHere_ == null) {
          ImHere = new global::Zenlelia.ImHere();
        }
        // Merge behaviour for the payload's own fields is decided by that payload type's
        // MergeFrom.
        ImHere.MergeFrom(other.ImHere);
      }
      if (other.caContent_ != null) {
        if (caContent_ == null) {
          CaContent = new global::Zenlelia.CAContent();
        }
        CaContent.MergeFrom(other.CaContent);
      }
      if (other.createNewFileCallback_ != null) {
        if (createNewFileCallback_ == null) {
          CreateNewFileCallback = new global::Zenlelia.CreateNewFileCallback();
        }
        CreateNewFileCallback.MergeFrom(other.CreateNewFileCallback);
      }
      if (other.daGetTreeResponse_ != null) {
        if (daGetTreeResponse_ == null) {
          DaGetTreeResponse = new global::Zenlelia.DAGetTreeResponse();
        }
        DaGetTreeResponse.MergeFrom(other.DaGetTreeResponse);
      }
      if (other.justHandle_ != null) {
        if (justHandle_ == null) {
          JustHandle = new global::Zenlelia.JustHandle();
        }
        JustHandle.MergeFrom(other.JustHandle);
      }
      if (other.errorResponse_ != null) {
        if (errorResponse_ == null) {
          ErrorResponse = new global::Zenlelia.ErrorResponse();
        }
        ErrorResponse.MergeFrom(other.ErrorResponse);
      }
      if (other.daGetFileIdResponse_ != null) {
        if (daGetFileIdResponse_ == null) {
          DaGetFileIdResponse = new global::Zenlelia.DAGetFileIdResponse();
        }
        DaGetFileIdResponse.MergeFrom(other.DaGetFileIdResponse);
      }
      if (other.justIoId_ != null) {
        if (justIoId_ == null) {
          JustIoId = new global::Zenlelia.JustIoId();
        }
        JustIoId.MergeFrom(other.JustIoId);
      }
      if (other.ioReadBytes_ != null) {
        if (ioReadBytes_ == null) {
          IoReadBytes = new global::Zenlelia.IOReadBytes();
        }
        IoReadBytes.MergeFrom(other.IoReadBytes);
      }
      if (other.daTreeNode_ != null) {
        if (daTreeNode_ == null) {
          DaTreeNode = new global::Zenlelia.DATreeNode();
        }
        DaTreeNode.MergeFrom(other.DaTreeNode);
      }
      if (other.ioData_ != null) {
        if (ioData_ == null) {
          IoData = new global::Zenlelia.IOData();
        }
        IoData.MergeFrom(other.IoData);
      }
      if (other.ioDataEof_ != null) {
        if (ioDataEof_ == null) {
          IoDataEof = new global::Zenlelia.IODataEof();
        }
        IoDataEof.MergeFrom(other.IoDataEof);
      }
      if (other.ioWriteBytes_ != null) {
        if (ioWriteBytes_ == null) {
          IoWriteBytes = new global::Zenlelia.IOWriteBytes();
        }
        IoWriteBytes.MergeFrom(other.IoWriteBytes);
      }
      if (other.openFileCallback_ != null) {
        if (openFileCallback_ == null) {
          OpenFileCallback = new global::Zenlelia.OpenFileCallback();
        }
        OpenFileCallback.MergeFrom(other.OpenFileCallback);
      }
      if (other.exRunExportResponse_ != null) {
        if (exRunExportResponse_ == null) {
          ExRunExportResponse = new global::Zenlelia.EXRunExportResponse();
        }
        ExRunExportResponse.MergeFrom(other.ExRunExportResponse);
      }
      if (other.daGetObjectInfoResponse_ != null) {
        if (daGetObjectInfoResponse_ == null) {
          DaGetObjectInfoResponse = new global::Zenlelia.DAGetObjectInfoResponse();
        }
        DaGetObjectInfoResponse.MergeFrom(other.DaGetObjectInfoResponse);
      }
      if (other.newFileInfoCallback_ != null) {
        if (newFileInfoCallback_ == null) {
          NewFileInfoCallback = new global::Zenlelia.NewFileInfoCallback();
        }
        NewFileInfoCallback.MergeFrom(other.NewFileInfoCallback);
      }
      if (other.exCountPagesResponse_ != null) {
        if (exCountPagesResponse_ == null) {
          ExCountPagesResponse = new global::Zenlelia.EXCountPagesResponse();
        }
        ExCountPagesResponse.MergeFrom(other.ExCountPagesResponse);
      }
      if (other.newPageCallback_ != null) {
        if (newPageCallback_ == null) {
          NewPageCallback = new global::Zenlelia.NewPageCallback();
        }
        NewPageCallback.MergeFrom(other.NewPageCallback);
      }
      if (other.pageInfoCallback_ != null) {
        if (pageInfoCallback_ == null) {
          PageInfoCallback = new global::Zenlelia.PageInfoCallback();
        }
        PageInfoCallback.MergeFrom(other.PageInfoCallback);
      }
      if (other.versionInformation_ != null) {
        if (versionInformation_ == null) {
          VersionInformation = new global::Zenlelia.CoreVersionInfo();
        }
        VersionInformation.MergeFrom(other.VersionInformation);
      }
      if (other.newTempFileInfoCallback_ != null) {
        if (newTempFileInfoCallback_ == null) {
          NewTempFileInfoCallback = new global::Zenlelia.NewTempFileInfoCallback();
        }
        NewTempFileInfoCallback.MergeFrom(other.NewTempFileInfoCallback);
      }
      if (other.exPageNumHasRedaction_ != null) {
        if (exPageNumHasRedaction_ == null) {
          ExPageNumHasRedaction = new global::Zenlelia.EXPageHasRedaction();
        }
        ExPageNumHasRedaction.MergeFrom(other.ExPageNumHasRedaction);
      }
      // Unknown fields from other are added to this message's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage routes into InternalMergeFrom. Reading into a message that already holds
      // data merges rather than resets, so use a new instance or Parser for a clean parse.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current nested length limit, which
      // ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      // Only tags that might be known fields reach the switch. Tags in the gaps (99 to 105, 147 to
      // 153, 171 to 177) and tags above 194 go straight to the unknown set.
      if ((tag >= 8 && tag <= 98) || (tag >= 106 && tag <= 146) || (tag >= 154 && tag <= 170) || (tag >= 178 && tag <= 194)) {
        switch(tag) {
          default:
            // Tags inside an accepted range that match no case land here and are kept as unknown.
            // Examples are 9 (field 1 with wire type 1) and 16 (field 2 with wire type 0).
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The cast keeps any integer that is read, so a number with no named member is stored
            // as it is. If field 1 appears more than once, the last value wins.
            type_ = (global::Zenlelia.ToClient.Types.Type) input.ReadEnum();
            break;
          }
          case 18: {
            // The payload is created only when absent. A repeated occurrence of the same field
            // merges into the existing object instead of replacing it.
            if (imHere_ == null) {
              ImHere = new global::Zenlelia.ImHere();
            }
            // ReadMessage reads the length prefix and confines parsing of the payload to that many
            // bytes.
            input.ReadMessage(ImHere);
            break;
          }
          case 26: {
            if (caContent_ == null) {
              CaContent = new global::Zenlelia.CAContent();
            }
            input.ReadMessage(CaContent);
            break;
          }
          case 34: {
            if (createNewFileCallback_ == null) {
              CreateNewFileCallback = new global::Zenlelia.CreateNewFileCallback();
            }
            input.ReadMessage(CreateNewFileCallback);
            break;
          }
          case 42: {
            if (daGetTreeResponse_ == null) {
              DaGetTreeResponse = new global::Zenlelia.DAGetTreeResponse();
            }
            input.ReadMessage(DaGetTreeResponse);
            break;
          }
          case 50: {
            if (justHandle_ == null) {
              JustHandle = new global::Zenlelia.JustHandle();
            }
            input.ReadMessage(JustHandle);
            break;
          }
          case 58: {
            if (errorResponse_ == null) {
              ErrorResponse = new global::Zenlelia.ErrorResponse();
            }
            input.ReadMessage(ErrorResponse);
            break;
          }
          case 66: {
            if (daGetFileIdResponse_ == null) {
              DaGetFileIdResponse = new global::Zenlelia.DAGetFileIdResponse();
            }
            input.ReadMessage(DaGetFileIdResponse);
            break;
          }
          case 74: {
            if (justIoId_ == null) {
              JustIoId = new global::Zenlelia.JustIoId();
            }
            input.ReadMessage(JustIoId);
            break;
          }
          case 82: {
            if (ioReadBytes_ == null) {
              IoReadBytes = new global::Zenlelia.IOReadBytes();
            }
            input.ReadMessage(IoReadBytes);
            break;
          }
          case 90: {
            if (daTreeNode_ == null) {
              DaTreeNode = new global::Zenlelia.DATreeNode();
            }
            input.ReadMessage(DaTreeNode);
            break;
          }
          case 98: {
            if (ioData_ == null) {
              IoData = new global::Zenlelia.IOData();
            }
            input.ReadMessage(IoData);
            break;
          }
          case 106: {
            if (ioDataEof_ == null) {
              IoDataEof = new global::Zenlelia.IODataEof();
            }
            input.ReadMessage(IoDataEof);
            break;
          }
          case 114: {
            if (ioWriteBytes_ == null) {
              IoWriteBytes = new global::Zenlelia.IOWriteBytes();
            }
            input.ReadMessage(IoWriteBytes);
            break;
          }
          case 122: {
            if (openFileCallback_ == null) {
              OpenFileCallback = new global::Zenlelia.OpenFileCallback();
            }
            input.ReadMessage(OpenFileCallback);
            break;
          }
          // Case labels hold the full decoded tag value, so field 16 appears here as 130 even
          // though it took two bytes on the wire.
          case 130: {
            if (exRunExportResponse_ == null) {
              ExRunExportResponse = new global::Zenlelia.EXRunExportResponse();
            }
            input.ReadMessage(ExRunExportResponse);
            break;
          }
          case 138: {
            if (daGetObjectInfoResponse_ == null) {
              DaGetObjectInfoResponse = new global::Zenlelia.DAGetObjectInfoResponse();
            }
            input.ReadMessage(DaGetObjectInfoResponse);
            break;
          }
          case 146: {
            if (newFileInfoCallback_ == null) {
              NewFileInfoCallback = new global::Zenlelia.NewFileInfoCallback();
            }
            input.ReadMessage(NewFileInfoCallback);
            break;
          }
          case 154: {
            if (exCountPagesResponse_ == null) {
              ExCountPagesResponse = new global::Zenlelia.EXCountPagesResponse();
            }
            input.ReadMessage(ExCountPagesResponse);
            break;
          }
          case 162: {
            if (newPageCallback_ == null) {
              NewPageCallback = new global::Zenlelia.NewPageCallback();
            }
            input.ReadMessage(NewPageCallback);
            break;
          }
          case 170: {
            if (pageInfoCallback_ == null) {
              PageInfoCallback = new global::Zenlelia.PageInfoCallback();
            }
            input.ReadMessage(PageInfoCallback);
            break;
          }
          case 178: {
            if (versionInformation_ == null) {
              VersionInformation = new global::Zenlelia.CoreVersionInfo();
            }
            input.ReadMessage(VersionInformation);
            break;
          }
          case 186: {
            if (newTempFileInfoCallback_ == null) {
              NewTempFileInfoCallback = new global::Zenlelia.NewTempFileInfoCallback();
            }
            input.ReadMessage(NewTempFileInfoCallback);
            break;
          }
          case 194: {
            if (exPageNumHasRedaction_ == null) {
              ExPageNumHasRedaction = new global::Zenlelia.EXPageHasRedaction();
            }
            input.ReadMessage(ExPageNumHasRedaction);
            break;
          }
        }
      }
      else {
        // Tags above 194 or inside a gap are preserved here rather than dropped, so they are
        // written back out by InternalWriteTo.
        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
      }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the ToClient message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static class Types {
      /// <summary>
      /// Lists the message kinds carried in field 1. Kind numbers and payload field numbers
      /// coincide only in part: Errorresponse is 7 and ErrorResponse is field 7, but Ioreadbytes is
      /// 13 while IoReadBytes is field 10. The payload field therefore cannot be found from the
      /// kind number.
      /// </summary>
      public enum Type {
        /// <summary>
        /// This is the proto3 default. A message whose Type was never set reads as Default and
        /// writes no Type bytes.
        /// </summary>
        [pbr::OriginalName("DEFAULT")] Default = 0,
        [pbr::OriginalName("IMHERE")] Imhere = 1,
        [pbr::OriginalName("READY")] Ready = 2,
        [pbr::OriginalName("CACONTENT")] Cacontent = 3,
        [pbr::OriginalName("CREATENEWFILECALLBACK")] Createnewfilecallback = 4,
        [pbr::OriginalName("DAGETTREERESPONSE")] Dagettreeresponse = 5,
        [pbr::OriginalName("DAOPENDOCUMENTRESPONSE")] Daopendocumentresponse = 6,
        [pbr::OriginalName("ERRORRESPONSE")] Errorresponse = 7,
        [pbr::OriginalName("DAGETFILEIDRESPONSE")] Dagetfileidresponse = 8,
        [pbr::OriginalName("IOGETFILESIZE")] Iogetfilesize = 9,
        [pbr::OriginalName("CAOPENCONTENTRESPONSE")] Caopencontentresponse = 10,
        [pbr::OriginalName("DAOPENSUBDOCUMENTBYIDRESPONSE")] Daopensubdocumentbyidresponse = 11,
        [pbr::OriginalName("EXOPENEXPORTRESPONSE")] Exopenexportresponse = 12,
        [pbr::OriginalName("IOREADBYTES")] Ioreadbytes = 13,
        [pbr::OriginalName("OK")] Ok = 14,
        /// <summary>
        /// No member has the value 15, so a received 15 parses into an unnamed Type value rather
        /// than failing.
        /// </summary>
        [pbr::OriginalName("IODATA")] Iodata = 16,
        [pbr::OriginalName("IODATAEOF")] Iodataeof = 17,
        [pbr::OriginalName("IOWRITEBYTES")] Iowritebytes = 18,
        [pbr::OriginalName("IOGETFILEINFO")] Iogetfileinfo = 19,
        [pbr::OriginalName("DAOPENTREERECORDRESPONSE")] Daopentreerecordresponse = 20,
        [pbr::OriginalName("OPENFILECALLBACK")] Openfilecallback = 21,
        [pbr::OriginalName("IOOPEN")] Ioopen = 22,
        [pbr::OriginalName("EXRUNEXPORTRESPONSE")] Exrunexportresponse = 23,
        [pbr::OriginalName("DAGETOBJECTINFORESPONSE")] Dagetobjectinforesponse = 24,
        [pbr::OriginalName("NEWFILEINFOCALLBACK")] Newfileinfocallback = 25,
        [pbr::OriginalName("EXCOUNTPAGESRESPONSE")] Excountpagesresponse = 26,
        [pbr::OriginalName("NEWPAGECALLBACK")] Newpagecallback = 27,
        [pbr::OriginalName("PAGEINFOCALLBACK")] Pageinfocallback = 28,
        [pbr::OriginalName("CREATENEWTEMPFILECALLBACK")] Createnewtempfilecallback = 29,
        [pbr::OriginalName("COREVERSIONRESPONSE")] Coreversionresponse = 30,
        [pbr::OriginalName("NEWTEMPFILEINFOCALLBACK")] Newtempfileinfocallback = 31,
        /// <summary>
        /// The highest value, 32, fits in a one-byte varint, so any named Type costs 2 bytes on the
        /// wire including its tag.
        /// </summary>
        [pbr::OriginalName("EXPAGEHASREDACTION")] Expagehasredaction = 32,
      }

    }
    #endregion

  }

}

#endregion Designer generated code
