/*
 * Counts the web sessions by the action the policy took on them.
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
  public partial class WebSessionsCount : TBase
  {
    /// <summary>
    /// Fields 1 to 3 are all I64 and always written, so a new instance sends three zeros.
    /// JITDataConverter copies them one to one into the common WebSessionsCount.
    /// </summary>
    public long Allowed { get; set; }
    public long Blocked { get; set; }
    public long Warned { get; set; }

    public WebSessionsCount() {
    }

    /// <summary>
    /// Fields are read until Stop. Any ID other than 1, 2 or 3, and any value that is not I64, is
    /// skipped, so counts missing from the stream keep their prior values.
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
            if (field.Type == TType.I64) {
              Allowed = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              Blocked = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I64) {
              Warned = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // This call runs after every field, handled or skipped, so the protocol stays in step.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// The three counts are written in ID order, followed by the Stop marker that Read waits for.
    /// None of them can be null, so no field is conditional.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("WebSessionsCount");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "allowed";
      field.Type = TType.I64;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(Allowed);
      oprot.WriteFieldEnd();
      field.Name = "blocked";
      field.Type = TType.I64;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(Blocked);
      oprot.WriteFieldEnd();
      field.Name = "warned";
      field.Type = TType.I64;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(Warned);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }

}
