/*
 * One entry of a top list: the entity's name (user, category, application or rule) and its value.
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
  public partial class TopEntityData : TBase
  {
    /// <summary>
    /// Field 1. It may be null, and then Write leaves the field out, so a reader keeps whatever
    /// Name it had.
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// Field 2, a 64-bit value that is always written, so an unset Value goes out as 0.
    /// </summary>
    public long Value { get; set; }

    public TopEntityData() {
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // The loop runs until the Stop field. IDs 1 and 2 are taken only with their expected wire
        // types, String and I64. Everything else is skipped so the stream stays aligned.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.String) {
              Name = iprot.ReadString();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              Value = iprot.ReadI64();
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

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("TopEntityData");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A null string cannot be written, so leaving the field out is how null is expressed on the
      // wire.
      if (Name != null) {
        field.Name = "name";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Name);
        oprot.WriteFieldEnd();
      }
      field.Name = "value";
      field.Type = TType.I64;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(Value);
      oprot.WriteFieldEnd();
      // The Stop marker ends the field list, and Read's loop waits for it.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }

}
