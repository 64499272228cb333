/*
 * The state of one quota: its id, rule name, type, time interval, value used so far (bytes or seconds) and threshold (kilobytes or seconds).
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
  public partial class QuotaEntity : TBase
  {
    /// <summary>
    /// Id is a nested struct. Read replaces it with a fresh QuotaId whenever field 1 arrives as a
    /// Struct.
    /// </summary>
    public QuotaId Id { get; set; }
    public string RuleName { get; set; }
    /// <summary>
    /// Type and TimeInterval travel as plain I32 numbers.
    /// </summary>
    public QuotaType Type { get; set; }
    public QuotaTimeInterval TimeInterval { get; set; }
    public long CurrentValue { get; set; }
    public long Treshold { get; set; }

    public QuotaEntity() {
    }

    /// <summary>
    /// Reads fields until the Stop marker. A field that is absent or has the wrong type leaves its
    /// property unchanged: a new instance keeps a null Id and RuleName and zero for the rest.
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
            if (field.Type == TType.Struct) {
              // A new QuotaId is created before reading, so an Id object obtained earlier is never
              // changed in place.
              Id = new QuotaId();
              Id.Read(iprot);
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.String) {
              RuleName = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I32) {
              // The cast does not check the number against QuotaType's members. An unknown number
              // is kept as an undefined enum value rather than rejected; the same holds for
              // TimeInterval below.
              Type = (QuotaType)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I32) {
              TimeInterval = (QuotaTimeInterval)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              CurrentValue = iprot.ReadI64();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              Treshold = iprot.ReadI64();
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
    /// Id and RuleName are skipped when null. The four value-typed fields are always written, so an
    /// entity with no id still sends its type, interval, current value and threshold.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuotaEntity");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Id != null) {
        field.Name = "id";
        field.Type = TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // Id.Write emits the whole QuotaId struct, including its own stop marker, inside field 1.
        Id.Write(oprot);
        oprot.WriteFieldEnd();
      }
      if (RuleName != null) {
        field.Name = "ruleName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RuleName);
        oprot.WriteFieldEnd();
      }
      field.Name = "type";
      field.Type = TType.I32;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)Type);
      oprot.WriteFieldEnd();
      field.Name = "timeInterval";
      field.Type = TType.I32;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)TimeInterval);
      oprot.WriteFieldEnd();
      field.Name = "currentValue";
      field.Type = TType.I64;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(CurrentValue);
      oprot.WriteFieldEnd();
      field.Name = "treshold";
      field.Type = TType.I64;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(Treshold);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }

}
