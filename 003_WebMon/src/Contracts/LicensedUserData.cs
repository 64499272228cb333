/*
 * One user counted against the licence and when it was last seen (milliseconds since the Unix epoch, UTC).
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
  public partial class LicensedUserData : TBase
  {
    public string Username { get; set; }
    public long LastSeen { get; set; }

    public LicensedUserData() {
    }

    /// <summary>
    /// Reads fields until the Stop marker. A known id that arrives with the wrong wire type is
    /// skipped, and that property keeps its current value, which is null or 0 on a new instance.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              Username = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              LastSeen = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Username is left out when null.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("LicensedUserData");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Username != null) {
        field.Name = "username";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Username);
        oprot.WriteFieldEnd();
      }
      // LastSeen has no null state, so field 2 is always written; an unset value goes out as 0.
      field.Name = "lastSeen";
      field.Type = TType.I64;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(LastSeen);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }

}
