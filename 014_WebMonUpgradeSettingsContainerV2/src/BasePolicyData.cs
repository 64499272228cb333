/*
 * Shared data contract for policies, holding identity, default and active flags, name,
 * description, the targeted users and the violation-notification settings. The Download,
 * IMControl, RemoteFiltering, Security, StreamingMedia, WebBrowsing and WebFiltering policy
 * contracts derive from it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
  [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public class BasePolicyData
  {
    [DataMember]
    public Guid ID;
    [DataMember]
    public Boolean IsDefault;
    [DataMember]
    public Boolean IsActive;
    [DataMember]
    public String Name;
    [DataMember]
    public String Description;
    [DataMember]
    public IEnumerable<UserEntity> Users;
    [DataMember]
    public PolicyViolationNotificationData PolicyViolationNotification;
  }
}
