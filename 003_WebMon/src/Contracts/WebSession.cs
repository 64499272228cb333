/*
 * One active web session: its id, user, URL, byte counters so far and start time (milliseconds since the Unix epoch, UTC).
 * Converted to and from Apache Thrift protocol streams like BandwidthData; Read skips unknown IDs and wrong types.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Contracts
{
  [Serializable]
  public partial class WebSession : TBase
  {
    /// <summary>
    /// Field 1, I64 on the wire and always written.
    /// </summary>
    public long Id { get; set; }
    /// <summary>
    /// Fields 2 and 3 are the only optional ones, and Write omits each of them when it is null.
    /// </summary>
    public string Username { get; set; }
    public string Url { get; set; }
    /// <summary>
    /// Fields 4 and 5 are always written, so an unset counter goes out as 0.
    /// </summary>
    public long BytesReceived { get; set; }
    public long BytesSent { get; set; }
    /// <summary>
    /// Field 6. JITDataConverter.ToGMTTime turns it into a UTC DateTime; for example, 1500 becomes
    /// 1.5 seconds after the epoch.
    /// </summary>
    public long StartTime { get; set; }

    public WebSession() {
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Field headers may come in any order because the switch matches on the ID. A writer that
        // adds new IDs does not break this reader, which skips them.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // A field with a known ID but another wire type is skipped rather than converted, and
            // the property keeps its value.
            if (field.Type == TType.I64) {
              Id = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              Username = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.String) {
              Url = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I64) {
              BytesReceived = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              BytesSent = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              StartTime = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // This call runs for handled and skipped fields alike, so the protocol's framing stays
        // balanced.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WebSession");
      oprot.WriteStructBegin(struc);
      // A single TField is reused for every header. Only its name, type and ID change between
      // writes.
      TField field = new TField();
      field.Name = "id";
      field.Type = TType.I64;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(Id);
      oprot.WriteFieldEnd();
      // A null string cannot be written, so the field is left out and a reader keeps its own
      // default.
      if (Username != null) {
        field.Name = "username";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Username);
        oprot.WriteFieldEnd();
      }
      if (Url != null) {
        field.Name = "url";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Url);
        oprot.WriteFieldEnd();
      }
      field.Name = "bytesReceived";
      field.Type = TType.I64;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(BytesReceived);
      oprot.WriteFieldEnd();
      field.Name = "bytesSent";
      field.Type = TType.I64;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(BytesSent);
      oprot.WriteFieldEnd();
      field.Name = "startTime";
      field.Type = TType.I64;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(StartTime);
      oprot.WriteFieldEnd();
      // The Stop marker ends the field list, and Read's loop stops on it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }

}
