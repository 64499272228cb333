/*
 * The just-in-time data service's contract: Iface lists the calls that the just-in-time data process answers over
 * Thrift, and Client makes them. Each call sends a Call message named after the method with an args struct (the
 * parameters as fields 1, 2, ... in order, enums as I32) and reads a Reply whose result struct holds the return
 * value as field 0 (nothing for void calls).
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Contracts
{
  public partial class JITService {
    /// <summary>
    /// The calls Client makes; each one is a single request and reply exchange that uses the method
    /// name as the message name.
    /// </summary>
    public interface Iface {
      BandwidthData GetBandwidthData();
      WebSessionsCount GetWebSessionsCount();
      long GetTotalUsersCount();
      /// <summary>
      /// The time slot is sent unchanged as an I32 field. Like every void call here, it returns
      /// only after a reply carrying the same name arrives.
      /// </summary>
      void ConfigureTimeSlot(int timeSlotInMs);
      List<TopEntityData> GetTopUsersByBandwidth(int count);
      List<TopEntityData> GetTopCategories(int count, TopCriteria criteria, PolicyAction action);
      List<TopEntityData> GetTopWebApplications(int count, TopCriteria criteria, PolicyAction action);
      List<TopEntityData> GetTopBlockingRules();
      /// <summary>
      /// Any of the three arguments may be null; Client then leaves that field out of the args
      /// struct instead of writing it.
      /// </summary>
      List<QuotaEntity> GetQuotaValues(QuotaFilter filter, PageInfo pageInfo, SortInfo sortInfo);
      void ResetAllQuotas();
      void ResetQuotas(List<QuotaId> quotas);
      void ResetQuotasForRule(string ruleId);
      int GetQuotaCount(QuotaFilter filter);
      SecurityStatus GetSecurityStatus();
      List<WebSession> GetActiveWebSessions();
      void TerminateWebSession(long sessionId);
      void StartActiveWebSessionsMonitoring(int seconds);
      void StopActiveWebSessionsMonitoring();
      List<LicensedUserData> GetLicensedUsers();
    }

    /// <summary>
    /// Client is synchronous. Each method writes its call, flushes it and then reads the next
    /// incoming message as the reply, so one call's reply is always read before the next call is
    /// sent.
    /// </summary>
    public class Client : Iface {
      /// <summary>
      /// Reads and writes through the same protocol object.
      /// </summary>
      public Client(TProtocol prot) : this(prot, prot)
      {
      }

      public Client(TProtocol iprot, TProtocol oprot)
      {
        iprot_ = iprot;
        oprot_ = oprot;
      }

      protected TProtocol iprot_;
      protected TProtocol oprot_;
      /// <summary>
      /// The sequence number is pre-incremented in send_Call, so a new Client's first message
      /// carries 1.
      /// </summary>
      protected int seqid_;

      public BandwidthData GetBandwidthData()
      {
        send_Call("GetBandwidthData", null);
        // Field 0 of the reply must be a Struct. ReadStruct creates a new BandwidthData and fills
        // it from the stream.
        return recv_Reply("GetBandwidthData", TType.Struct, ReadStruct<BandwidthData>);
      }

      public WebSessionsCount GetWebSessionsCount()
      {
        send_Call("GetWebSessionsCount", null);
        return recv_Reply("GetWebSessionsCount", TType.Struct, ReadStruct<WebSessionsCount>);
      }

      public long GetTotalUsersCount()
      {
        send_Call("GetTotalUsersCount", null);
        // Primitive results are read directly. If field 0 is missing, the caller gets a
        // TProtocolException rather than 0.
        return recv_Reply("GetTotalUsersCount", TType.I64, p => p.ReadI64());
      }

      public void ConfigureTimeSlot(int timeSlotInMs)
      {
        send_Call("ConfigureTimeSlot", p => {
          WriteField(p, "timeSlotInMs", TType.I32, 1, () => p.WriteI32(timeSlotInMs));
        });
        // A void call passes no reader, so recv_Reply skips every field and returns null. It
        // throws only when the message type or name is wrong.
        recv_Reply<object>("ConfigureTimeSlot", TType.Void, null);
      }

      public List<TopEntityData> GetTopUsersByBandwidth(int count)
      {
        send_Call("GetTopUsersByBandwidth", p => {
          WriteField(p, "count", TType.I32, 1, () => p.WriteI32(count));
        });
        // TCollections.ReadList receives ReadStruct<TopEntityData> and uses it to build each
        // element.
        return recv_Reply("GetTopUsersByBandwidth", TType.List, p => TCollections.ReadList(p, ReadStruct<TopEntityData>));
      }

      public List<TopEntityData> GetTopCategories(int count, TopCriteria criteria, PolicyAction action)
      {
        send_Call("GetTopCategories", p => {
          WriteField(p, "count", TType.I32, 1, () => p.WriteI32(count));
          // An enum goes on the wire as its underlying int; for example, a criteria value of 2 is
          // written as I32 2.
          WriteField(p, "criteria", TType.I32, 2, () => p.WriteI32((int)criteria));
          WriteField(p, "action", TType.I32, 3, () => p.WriteI32((int)action));
        });
        return recv_Reply("GetTopCategories", TType.List, p => TCollections.ReadList(p, ReadStruct<TopEntityData>));
      }

      public List<TopEntityData> GetTopWebApplications(int count, TopCriteria criteria, PolicyAction action)
      {
        send_Call("GetTopWebApplications", p => {
          WriteField(p, "count", TType.I32, 1, () => p.WriteI32(count));
          WriteField(p, "criteria", TType.I32, 2, () => p.WriteI32((int)criteria));
          WriteField(p, "action", TType.I32, 3, () => p.WriteI32((int)action));
        });
        return recv_Reply("GetTopWebApplications", TType.List, p => TCollections.ReadList(p, ReadStruct<TopEntityData>));
      }

      public List<TopEntityData> GetTopBlockingRules()
      {
        send_Call("GetTopBlockingRules", null);
        return recv_Reply("GetTopBlockingRules", TType.List, p => TCollections.ReadList(p, ReadStruct<TopEntityData>));
      }

      public List<QuotaEntity> GetQuotaValues(QuotaFilter filter, PageInfo pageInfo, SortInfo sortInfo)
      {
        send_Call("GetQuotaValues", p => {
          // A null struct argument is left out of the args struct entirely, so the server sees
          // that field as absent rather than empty.
          if (filter != null) WriteField(p, "filter", TType.Struct, 1, () => filter.Write(p));
          if (pageInfo != null) WriteField(p, "pageInfo", TType.Struct, 2, () => pageInfo.Write(p));
          if (sortInfo != null) WriteField(p, "sortInfo", TType.Struct, 3, () => sortInfo.Write(p));
        });
        return recv_Reply("GetQuotaValues", TType.List, p => TCollections.ReadList(p, ReadStruct<QuotaEntity>));
      }

      public void ResetAllQuotas()
      {
        send_Call("ResetAllQuotas", null);
        recv_Reply<object>("ResetAllQuotas", TType.Void, null);
      }

      public void ResetQuotas(List<QuotaId> quotas)
      {
        send_Call("ResetQuotas", p => {
          // Only null is omitted. A non-null list is written even when it is empty, with each
          // QuotaId writing itself as a nested struct.
          if (quotas != null) WriteField(p, "quotas", TType.List, 1, () => TCollections.WriteList(p, TType.Struct, quotas, (lp, e) => e.Write(lp)));
        });
        recv_Reply<object>("ResetQuotas", TType.Void, null);
      }

      public void ResetQuotasForRule(string ruleId)
      {
        send_Call("ResetQuotasForRule", p => {
          if (ruleId != null) WriteField(p, "ruleId", TType.String, 1, () => p.WriteString(ruleId));
        });
        recv_Reply<object>("ResetQuotasForRule", TType.Void, null);
      }

      public int GetQuotaCount(QuotaFilter filter)
      {
        send_Call("GetQuotaCount", p => {
          if (filter != null) WriteField(p, "filter", TType.Struct, 1, () => filter.Write(p));
        });
        return recv_Reply("GetQuotaCount", TType.I32, p => p.ReadI32());
      }

      public SecurityStatus GetSecurityStatus()
      {
        send_Call("GetSecurityStatus", null);
        return recv_Reply("GetSecurityStatus", TType.Struct, ReadStruct<SecurityStatus>);
      }

      public List<WebSession> GetActiveWebSessions()
      {
        send_Call("GetActiveWebSessions", null);
        return recv_Reply("GetActiveWebSessions", TType.List, p => TCollections.ReadList(p, ReadStruct<WebSession>));
      }

      public void TerminateWebSession(long sessionId)
      {
        send_Call("TerminateWebSession", p => {
          WriteField(p, "sessionId", TType.I64, 1, () => p.WriteI64(sessionId));
        });
        recv_Reply<object>("TerminateWebSession", TType.Void, null);
      }

      public void StartActiveWebSessionsMonitoring(int seconds)
      {
        send_Call("StartActiveWebSessionsMonitoring", p => {
          WriteField(p, "seconds", TType.I32, 1, () => p.WriteI32(seconds));
        });
        recv_Reply<object>("StartActiveWebSessionsMonitoring", TType.Void, null);
      }

      public void StopActiveWebSessionsMonitoring()
      {
        send_Call("StopActiveWebSessionsMonitoring", null);
        recv_Reply<object>("StopActiveWebSessionsMonitoring", TType.Void, null);
      }

      public List<LicensedUserData> GetLicensedUsers()
      {
        send_Call("GetLicensedUsers", null);
        return recv_Reply("GetLicensedUsers", TType.List, p => TCollections.ReadList(p, ReadStruct<LicensedUserData>));
      }

      private void send_Call(string name, Action<TProtocol> writeArgs)
      {
        // Because of ++seqid_, consecutive calls on this Client number their messages 1, 2, 3 and
        // so on.
        oprot_.WriteMessageBegin(new TMessage(name, TMessageType.Call, ++seqid_));
        // The args struct is named after the method plus _args, for example GetTopCategories_args.
        oprot_.WriteStructBegin(new TStruct(name + "_args"));
        if (writeArgs != null) {
          writeArgs(oprot_);
        }
        // The stop marker is written even for calls that have no arguments, so the args struct is
        // always terminated.
        oprot_.WriteFieldStop();
        oprot_.WriteStructEnd();
        oprot_.WriteMessageEnd();
        // Flush sends the buffered message before the caller blocks on reading the reply.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads the reply's result struct, skipping unknown fields; a non-void call whose reply holds no
      /// field 0 of the expected type throws.
      /// </summary>
      private T recv_Reply<T>(string name, TType type, Func<TProtocol, T> readSuccess)
      {
        TMessage msg = iprot_.ReadMessageBegin();
        // A reply is matched only by message type and name. An Exception message, or a reply for
        // another method, is rejected here with the received name in the error text.
        if (msg.Type != TMessageType.Reply || msg.Name != name) {
          throw new TProtocolException(TProtocolException.INVALID_DATA, name + " got an unexpected reply " + msg.Name);
        }
        T success = default(T);
        bool isset_success = false;
        iprot_.ReadStructBegin();
        while (true)
        {
          TField field = iprot_.ReadFieldBegin();
          if (field.Type == TType.Stop) {
            break;
          }
          // Field 0 counts only when its wire type matches the expected type. For example, if a
          // GetQuotaCount reply carries field 0 as I64, that field is skipped, isset_success stays
          // false and the check below throws.
          if (field.ID == 0 && field.Type == type && readSuccess != null) {
            success = readSuccess(iprot_);
            isset_success = true;
          } else {
            TProtocolUtil.Skip(iprot_, field.Type);
          }
          iprot_.ReadFieldEnd();
        }
        iprot_.ReadStructEnd();
        iprot_.ReadMessageEnd();
        if (!isset_success && type != TType.Void) {
          throw new TProtocolException(TProtocolException.INVALID_DATA, name + " failed: unknown result");
        }
        // For void calls this is default(T), which is null for object.
        return success;
      }

      /// <summary>
      /// Writes one args field: a header with the name, wire type and field id, then whatever
      /// writeValue emits, then the field end.
      /// </summary>
      private static void WriteField(TProtocol p, string name, TType type, short id, Action writeValue)
      {
        p.WriteFieldBegin(new TField(name, type, id));
        writeValue();
        p.WriteFieldEnd();
      }

      /// <summary>
      /// Serves as the reader wherever a struct result or list element is expected. The new()
      /// constraint lets each read fill a fresh instance.
      /// </summary>
      private static T ReadStruct<T>(TProtocol p) where T : TBase, new()
      {
        var value = new T();
        value.Read(p);
        return value;
      }
    }
  }
}
