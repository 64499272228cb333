/*
 * Identifies one quota: the rule that sets it and the user it counts for.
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
  public partial class QuotaId : TBase
  {
    public string RuleId { get; set; }
    public string Username { get; set; }

    public QuotaId() {
    }

    /// <summary>
    /// Reads fields until the Stop marker. A field that is absent or has the wrong type leaves its
    /// property unchanged, so a new instance keeps null there.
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
              RuleId = iprot.ReadString();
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
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    /// <summary>
    /// Both strings are optional and written only when non-null, so a QuotaId with neither set is
    /// encoded as just the stop marker. The same encoding appears both inside QuotaEntity field 1
    /// and as an element of the list that ResetQuotas sends.
    /// </summary>
    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("QuotaId");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (RuleId != null) {
        field.Name = "ruleId";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(RuleId);
        oprot.WriteFieldEnd();
      }
      if (Username != null) {
        field.Name = "username";
        field.Type = TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Username);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

  }

}
