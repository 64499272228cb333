/*
 * Flags enum of setting groups, one bit each, that a caller combines to choose what a load reports
 * or a save writes.
 */
using System;
using WebMon.Upgrade.Common;

namespace WebMon.Upgrade.Core
{
	[Flags]
	public enum UpgradeOptions
	{
		None = 0,
		GeneralProxySettings = 1,
		HTTPSSettings = 2,
		DatabaseSettings = 4,
		AgentListenerSettings = 8,
		AuthorizationSettings = 16,
		ActivityLoggingSettings = 32,
		MiscellaneousSettings = 64,
		SecurityEnginesSettings = 128,
		AutoUpdateSettings = 256,
		SearchTermsSettings = 512,
		NotificationsSettings = 1024,
		ProxyCacheSettings = 2048,
		Policies = 4096,
		RemotePolicies = 8192,
		ReportSettings = 16384,
		AgentsInfoData = 32768,
		Licensing = 65536,
		ProxyPac = 131072,
		ProxyHidden = 262144,
		/// <summary>
		/// 395267 is 262144 + 131072 + 2048 + 2 + 1, the five bits named for proxy and HTTPS
		/// settings.
		/// </summary>
		AllProxySettings = 395267,
		/// <summary>
		/// 2^28 − 1 sets all 28 low bits, so it covers every named group plus unnamed higher bits.
		/// </summary>
		AllSettings = 268435455
	}
}
