/*
 * Selects a page of a query's results: the first record, counted from 1, and how many records.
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
  public partial class PageInfo : TBase
  {
    public int StartRecord { get; set; }
    public int RecordCount { get; set; }

    public PageInfo() {
    }

    /// <summary>
    /// A field that is missing from the stream, or that arrives as another type, keeps its current
    /// value; on a new instance both values stay 0.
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
            if (field.Type == TType.I32) {
              StartRecord = iprot.ReadI32();
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I32) {
              RecordCount = iprot.ReadI32();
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
    /// Both ints are always written, so a default PageInfo goes out as StartRecord 0 and
    /// RecordCount 0. JITService.Client.GetQuotaValues, by contrast, drops a null PageInfo
    /// altogether.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("PageInfo");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      field.Name = "startRecord";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(StartRecord);
      oprot.WriteFieldEnd();
      field.Name = "recordCount";
      field.Type = TType.I32;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(RecordCount);
      oprot.WriteFieldEnd();
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }

}
