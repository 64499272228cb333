/*
 * Orders quota query results by one column in one direction.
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
  public partial class SortInfo : TBase
  {
    /// <summary>
    /// Field 1. Read sets it only when the field arrives as I32. The enum cast does not check that
    /// the number is a defined QuotaSortColumn member, so any int from the stream is kept as it is.
    /// </summary>
    public QuotaSortColumn Column { get; set; }
    /// <summary>
    /// Field 2, read and written the same way as Column.
    /// </summary>
    public SortDirection Direction { get; set; }

    public SortInfo() {
    }

    public void Read (TProtocol iprot)
    {
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        // Each pass reads one field header, and a Stop header ends the struct. Fields may arrive
        // in any order, and a field that never arrives leaves its property as it was, which is 0
        // on a new instance.
        field = iprot.ReadFieldBegin();
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == TType.I32) {
              Column = (QuotaSortColumn)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              Direction = (SortDirection)iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        // ReadFieldEnd follows every field, skipped ones included, so the protocol's field framing
        // stays in step.
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Both fields are always written because enums cannot be null. A SortInfo built with the empty
    /// constructor writes 0 for each.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("SortInfo");
      oprot.WriteStructBegin(struc);
      // One TField is reused for both headers, and each header is written before its values are
      // changed for the next one.
      TField field = new TField();
      field.Name = "column";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)Column);
      oprot.WriteFieldEnd();
      field.Name = "direction";
      field.Type = TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)Direction);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }

}
