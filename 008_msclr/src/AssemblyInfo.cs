using System;
using System.Reflection;
using System.Resources;

[assembly:AssemblyTitleAttribute("Logger")]
[assembly:AssemblyDescriptionAttribute("")]
[assembly:AssemblyConfigurationAttribute("")]
[assembly:AssemblyCompanyAttribute("SELREZA Technologies")]
[assembly:AssemblyProductAttribute("Logger")]
[assembly:AssemblyCopyrightAttribute("copyright SELREZA Technologies")]
[assembly:AssemblyTrademarkAttribute("trademark")]
[assembly:AssemblyCultureAttribute("")]
[assembly:AssemblyVersionAttribute("1.0.0.0")]
[assembly:CLSCompliantAttribute(false)]

[assembly:NeutralResourcesLanguage("en")]
[assembly:System.Runtime.CompilerServices.InternalsVisibleTo("WebMon.Tests")]
