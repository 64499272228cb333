/*
 * Settings for a policy violation: separate switches and message texts for administrators and for
 * users, plus the email addresses used to notify administrators.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
  [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
  public class PolicyViolationNotificationData
  {
    [DataMember]
    public bool NotifyAdministrators;
    [DataMember]
    public bool NotifyUsers;
    [DataMember]
    public String AdminMessage;
    [DataMember]
    public String UserMessage;
    [DataMember]
    public IEnumerable<String> AdminNotificationEmails;
  }
}
