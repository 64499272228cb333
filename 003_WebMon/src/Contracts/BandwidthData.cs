/*
 * Holds six 64-bit measurements and converts them to and from Apache Thrift protocol streams.
 * Write emits all six as fields 1 to 6 in order, then a stop marker. Read accepts fields in any
 * order, skips unknown IDs and wrong types, and throws TProtocolException with INVALID_DATA if any
 * of the six never arrived. ToString gives a readable dump of all values.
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
  public partial class BandwidthData : TBase
  {
    /// <summary>
    /// No per-property isset flags exist, so Write always sends every value, a never-set property
    /// going out as zero.
    /// </summary>
    public long TotalDownloadInBytes { get; set; }
    public long TotalUploadInBytes { get; set; }
    public long DownloadThroughputInBytes { get; set; }
    public long UploadThroughputInBytes { get; set; }
    public long LatencyInMilliseconds { get; set; }
    public long TimePoint { get; set; }

    /// <summary>
    /// Leaves every value at zero until Read or the setters fill them.
    /// </summary>
    public BandwidthData() {
    }

    public BandwidthData(long totalDownloadInBytes, long totalUploadInBytes, long downloadThroughputInBytes, long uploadThroughputInBytes, long latencyInMilliseconds, long timePoint) : this() {
      this.TotalDownloadInBytes = totalDownloadInBytes;
      this.TotalUploadInBytes = totalUploadInBytes;
      this.DownloadThroughputInBytes = downloadThroughputInBytes;
      this.UploadThroughputInBytes = uploadThroughputInBytes;
      this.LatencyInMilliseconds = latencyInMilliseconds;
      this.TimePoint = timePoint;
    }

    /// <summary>
    /// The isset flags are local, so each Read checks only the fields of the struct it is reading.
    /// </summary>
    public void Read (TProtocol iprot)
    {
      bool isset_totalDownloadInBytes = false;
      bool isset_totalUploadInBytes = false;
      bool isset_downloadThroughputInBytes = false;
      bool isset_uploadThroughputInBytes = false;
      bool isset_latencyInMilliseconds = false;
      bool isset_timePoint = false;
      TField field;
      iprot.ReadStructBegin();
      while (true)
      {
        field = iprot.ReadFieldBegin();
        // The Stop type marks the end of the struct and is what Write puts after field 6.
        if (field.Type == TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // A known ID with a type other than I64 is skipped, leaving its flag false so the
            // check after the loop throws.
            if (field.Type == TType.I64) {
              TotalDownloadInBytes = iprot.ReadI64();
              isset_totalDownloadInBytes = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == TType.I64) {
              TotalUploadInBytes = iprot.ReadI64();
              isset_totalUploadInBytes = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == TType.I64) {
              DownloadThroughputInBytes = iprot.ReadI64();
              isset_downloadThroughputInBytes = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == TType.I64) {
              UploadThroughputInBytes = iprot.ReadI64();
              isset_uploadThroughputInBytes = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == TType.I64) {
              LatencyInMilliseconds = iprot.ReadI64();
              isset_latencyInMilliseconds = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == TType.I64) {
              TimePoint = iprot.ReadI64();
              isset_timePoint = true;
            } else { 
              TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          // Unknown IDs are skipped, so structs carrying extra fields can still be read.
          default: 
            TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
      // These checks run after the whole struct is consumed, so properties already read stay
      // overwritten when an exception is thrown.
      if (!isset_totalDownloadInBytes)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_totalUploadInBytes)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_downloadThroughputInBytes)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_uploadThroughputInBytes)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_latencyInMilliseconds)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
      if (!isset_timePoint)
        throw new TProtocolException(TProtocolException.INVALID_DATA);
    }

    public void Write(TProtocol oprot) {
      TStruct struc = new TStruct("BandwidthData");
      oprot.WriteStructBegin(struc);
      // One TField is reused, its name, type and ID set anew before each field.
      TField field = new TField();
      field.Name = "totalDownloadInBytes";
      field.Type = TType.I64;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(TotalDownloadInBytes);
      oprot.WriteFieldEnd();
      field.Name = "totalUploadInBytes";
      field.Type = TType.I64;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(TotalUploadInBytes);
      oprot.WriteFieldEnd();
      field.Name = "downloadThroughputInBytes";
      field.Type = TType.I64;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(DownloadThroughputInBytes);
      oprot.WriteFieldEnd();
      field.Name = "uploadThroughputInBytes";
      field.Type = TType.I64;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(UploadThroughputInBytes);
      oprot.WriteFieldEnd();
      field.Name = "latencyInMilliseconds";
      field.Type = TType.I64;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(LatencyInMilliseconds);
      oprot.WriteFieldEnd();
      field.Name = "timePoint";
      field.Type = TType.I64;
      field.ID = 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteI64(TimePoint);
      oprot.WriteFieldEnd();
      // Without this marker a reader's loop would not find the end of the struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Lists every property in declaration order, with no leading space after each comma.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("BandwidthData(");
      __sb.Append("TotalDownloadInBytes: ");
      __sb.Append(TotalDownloadInBytes);
      __sb.Append(",TotalUploadInBytes: ");
      __sb.Append(TotalUploadInBytes);
      __sb.Append(",DownloadThroughputInBytes: ");
      __sb.Append(DownloadThroughputInBytes);
      __sb.Append(",UploadThroughputInBytes: ");
      __sb.Append(UploadThroughputInBytes);
      __sb.Append(",LatencyInMilliseconds: ");
      __sb.Append(LatencyInMilliseconds);
      __sb.Append(",TimePoint: ");
      __sb.Append(TimePoint);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
