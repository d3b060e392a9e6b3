/*
 * Names operating system editions and versions as two int enums, and gives each edition a
 * human-readable label through a DescriptionAttribute that reflection can read from the member's
 * field. Nothing here converts between values and labels; the enums only hold names, numbers and
 * text. Members are grouped by name, not by value, so neighbouring lines can carry far-apart
 * numbers.
 */
using System;
using System.ComponentModel;

namespace Rage
{
	#nullable enable

	#region Enums

	/// <summary>
	/// Each member carries exactly one Description, which code can read with Type.GetField on the
	/// member name and then GetCustomAttribute&lt;DescriptionAttribute&gt;. The labels are not
	/// unique, so a label cannot be mapped back to a single member: SbSolutionServerEm (54) and
	/// ServerForSbSolutionsEm (55) both read "Server For SB Solutions EM", and six members read
	/// "Not supported". A number no member holds, such as (WindowsEdition)200, is still a legal
	/// enum value, but it has no field and so no label.
	/// </summary>
	public enum WindowsEdition
	{
		[Description("Business")]
		Business = 6,
		[Description("Business N")]
		BusinessN = 16,
		[Description("HPC Edition")]
		ClusterServer = 18,
		[Description("Server Hyper Core V")]
		ClusterServerV = 64,
		/// <summary>
		/// Core is 101 while CoreN, CoreCountrySpecific and CoreSingleLanguage take 98 to 100, so
		/// sorting members by value does not keep the name order shown here.
		/// </summary>
		[Description("Home")]
		Core = 101,
		[Description("Home N")]
		CoreN = 98,
		[Description("Home China")]
		CoreCountrySpecific = 99,
		[Description("Home Single Language")]
		CoreSingleLanguage = 100,
		[Description("Server Datacenter (evaluation installation)")]
		DatacenterEvaluationServer = 80,
		[Description("Server Datacenter (full installation)")]
		DatacenterServer = 8,
		[Description("Server Datacenter (core installation)")]
		DatacenterServerCore = 12,
		[Description("Server Datacenter without Hyper-V (core installation)")]
		DatacenterServerCoreV = 39,
		[Description("Server Datacenter without Hyper-V (full installation)")]
		DatacenterServerV = 37,
		[Description("Education")]
		Education = 121,
		[Description("Education N")]
		EducationN = 122,
		[Description("Enterprise")]
		Enterprise = 4,
		/// <summary>
		/// Every member whose name ends in E shares this label, so a display built from labels
		/// shows the same text for EnterpriseE, HomeBasicE, HomePremiumE, ProfessionalE, StarterE
		/// and UltimateE.
		/// </summary>
		[Description("Not supported")]
		EnterpriseE = 70,
		[Description("Enterprise N (evaluation installation)")]
		EnterpriseNEvaluation = 84,
		[Description("Enterprise N")]
		EnterpriseN = 27,
		[Description("Server Enterprise (evaluation installation)")]
		EnterpriseEvaluation = 72,
		[Description("Server Enterprise (full installation)")]
		EnterpriseServer = 10,
		[Description("Server Enterprise (core installation)")]
		EnterpriseServerCore = 14,
		[Description("Server Enterprise without Hyper-V (core installation)")]
		EnterpriseServerCoreV = 41,
		[Description("Server Enterprise for Itanium-based Systems")]
		EnterpriseServerIa64 = 15,
		[Description("Server Enterprise without Hyper-V (full installation)")]
		EnterpriseServerV = 38,
		[Description("Windows Essential Server Solution Management")]
		EssentialbusinessServerMgmt = 59,
		[Description("Windows Essential Server Solution Additional")]
		EssentialbusinessServerAddl = 60,
		[Description("Windows Essential Server Solution Management SVC")]
		EssentialbusinessServerMgmtsvc = 61,
		[Description("Windows Essential Server Solution Additional SVC")]
		EssentialbusinessServerAddlsvc = 62,
		[Description("Home Basic")]
		HomeBasic = 2,
		[Description("Not supported")]
		HomeBasicE = 67,
		[Description("Home Basic N")]
		HomeBasicN = 5,
		[Description("Home Premium")]
		HomePremium = 3,
		[Description("Not supported")]
		HomePremiumE = 68,
		[Description("Home Premium N")]
		HomePremiumN = 26,
		[Description("Windows Home Server 2011")]
		HomePremiumServer = 34,
		[Description("Windows Storage Server 2008 R2 Essentials")]
		HomeServer = 19,
		[Description("Microsoft Hyper-V Server")]
		Hyperv = 42,
		[Description("Windows Essential Business Server Management Server")]
		MediumbusinessServerManagement = 30,
		[Description("Windows Essential Business Server Messaging Server")]
		MediumbusinessServerMessaging = 32,
		[Description("Windows Essential Business Server Security Server")]
		MediumbusinessServerSecurity = 31,
		[Description("Windows MultiPoint Server Standard (full installation)")]
		MultipointStandardServer = 76,
		[Description("Windows MultiPoint Server Premium (full installation)")]
		MultipointPremiumServer = 77,
		[Description("Professional")]
		Professional = 48,
		[Description("Not supported")]
		ProfessionalE = 69,
		[Description("Professional N")]
		ProfessionalN = 49,
		[Description("Professional with Media Center")]
		ProfessionalWmc = 103,
		[Description("Server For SB Solutions EM")]
		SbSolutionServerEm = 54,
		[Description("Server For SB Solutions")]
		ServerForSbSolutions = 51,
		/// <summary>
		/// This label repeats the one on SbSolutionServerEm (54); only the number, 55 here, tells
		/// the two apart.
		/// </summary>
		[Description("Server For SB Solutions EM")]
		ServerForSbSolutionsEm = 55,
		[Description("Windows Server 2008 for Windows Essential Server Solutions")]
		ServerForSmallbusiness = 24,
		[Description("Windows Server 2008 without Hyper-V for Windows Essential Server Solutions")]
		ServerForSmallbusinessV = 35,
		[Description("Server Foundation")]
		ServerFoundation = 33,
		[Description("Windows Small Business Server 2011 Essentials")]
		SbSolutionServer = 50,
		[Description("Windows Small Business Server")]
		SmallbusinessServer = 9,
		[Description("Small Business Server Premium")]
		SmallbusinessServerPremium = 25,
		[Description("Small Business Server Premium (core installation)")]
		SmallbusinessServerPremiumCore = 63,
		[Description("Windows MultiPoint Server")]
		SolutionEmbeddedserver = 56,
		[Description("Server Standard (evaluation installation)")]
		StandardEvaluationServer = 79,
		[Description("Server Standard")]
		StandardServer = 7,
		[Description("Server Standard (core installation)")]
		StandardServerCore = 13,
		[Description("Server Standard without Hyper-V")]
		StandardServerV = 36,
		[Description("Server Standard without Hyper-V (core installation)")]
		StandardServerCoreV = 40,
		[Description("Server Solutions Premium")]
		StandardServerSolutions = 52,
		[Description("Server Solutions Premium (core installation)")]
		StandardServerSolutionsCore = 53,
		[Description("Starter")]
		Starter = 11,
		[Description("Not supported")]
		StarterE = 66,
		[Description("Starter N")]
		StarterN = 47,
		[Description("Storage Server Enterprise")]
		StorageEnterpriseServer = 23,
		[Description("Storage Server Enterprise (core installation)")]
		StorageEnterpriseServerCore = 46,
		[Description("Storage Server Express")]
		StorageExpressServer = 20,
		[Description("Storage Server Express (core installation)")]
		StorageExpressServerCore = 43,
		[Description("Storage Server Standard (evaluation installation)")]
		StorageStandardEvaluationServer = 96,
		[Description("Storage Server Standard")]
		StorageStandardServer = 21,
		[Description("Storage Server Standard (core installation)")]
		StorageStandardServerCore = 44,
		[Description("Storage Server Workgroup (evaluation installation)")]
		StorageWorkgroupEvaluationServer = 95,
		[Description("Storage Server Workgroup")]
		StorageWorkgroupServer = 22,
		[Description("Storage Server Workgroup (core installation)")]
		StorageWorkgroupServerCore = 45,
		/// <summary>
		/// Undefined holds 0, which is also the value that default(WindowsEdition) and an unset
		/// field of this type take, so both of those read as "An unknown product".
		/// </summary>
		[Description("An unknown product")]
		Undefined = 0,
		[Description("Ultimate")]
		Ultimate = 1,
		[Description("Not supported")]
		UltimateE = 71,
		[Description("Ultimate N")]
		UltimateN = 28,
		[Description("Web Server (full installation)")]
		WebServer = 17,
		[Description("Web Server (core installation)")]
		WebServerCore = 29,
	}

	/// <summary>
	/// Unlike WindowsEdition, these members carry no Description, and none holds 0, so
	/// default(WindowsVersion) matches no named member and its ToString gives "0".
	/// </summary>
	public enum WindowsVersion
	{
		/// <summary>
		/// Values rise in the order the members are listed, so ordered comparisons such as version
		/// &gt;= WindowsVersion.Windows7 follow this listing; Windows2000 (1280) is the lowest and
		/// Windows10 (2560) the highest.
		/// </summary>
		Windows2000 = 1280,
		WindowsXP = 1281,
		WindowsXP64 = 1282,
		WindowsVista = 1536,
		Windows7 = 1537,
		Windows8 = 1538,
		Windows81 = 1539,
		Windows10 = 2560,
	}

	#endregion
}
