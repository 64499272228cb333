/*
 * Counts the web sessions in which a threat was detected and those of them that were blocked.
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
  public partial class SecurityStatus : TBase
  {
    public long ThreatsDetected { get; set; }
    public long ThreatsBlocked { get; set; }

    public SecurityStatus() {
    }

    /// <summary>
    /// Reads fields until the Stop marker. A count that is missing or arrives as another type keeps
    /// its current value, which is 0 on a new instance.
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
              ThreatsDetected = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              ThreatsBlocked = iprot.ReadI64();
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
    /// Both counts are always written as I64 fields, even when they are 0.
    /// JITService.Client.GetSecurityStatus reads this struct back from reply field 0.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SecurityStatus");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "threatsDetected";
      field.Type = TType.I64;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(ThreatsDetected);
      oprot.WriteFieldEnd();
      field.Name = "threatsBlocked";
      field.Type = TType.I64;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(ThreatsBlocked);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }

}
