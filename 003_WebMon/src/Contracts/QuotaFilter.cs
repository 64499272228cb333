/*
 * Narrows quota queries to the quotas whose user name and rule name contain these texts; an empty text matches all.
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
  public partial class QuotaFilter : TBase
  {
    public string Username { get; set; }
    public string RuleName { get; set; }

    public QuotaFilter() {
    }

    /// <summary>
    /// Reads fields until the Stop marker. A text that is absent or arrives with the wrong type
    /// leaves its property unchanged, which is null on a new instance.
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
            if (field.Type == TType.String) {
              RuleName = iprot.ReadString();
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
    /// Each text is sent only when it is non-null; any non-null text is written as it is. A filter
    /// with both texts null goes out as a struct holding only the stop marker. JITService.Client
    /// drops a null QuotaFilter altogether.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuotaFilter");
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
      if (RuleName != null) {
        field.Name = "ruleName";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RuleName);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }

}
