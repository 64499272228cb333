/*
 * Provides a process-wide shutdown hook and exception types for loading C++ modules.
 * ModuleUninitializer is built once by its static constructor, subscribes one handler to the
 * current domain's DomainUnload and ProcessExit events, and keeps registered handlers on a Stack.
 * The exception classes are serializable; ModuleLoadExceptionHandlerException also carries a
 * nested exception, which it saves during serialization and prints in ToString.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32;

namespace msclr
{
	// This is a singleton class which calls a list of registered handlers
	// when the default appdomain is unloading, or the process is exiting.  We
	// need a singleton since the callbacks we give to the AppDomain to notify us
	// of process exit or appdomain unload involve a private callback object.
	internal class ModuleUninitializer : Stack
	{
		/// <summary>
		/// Private, so the static constructor makes the only instance; one handler serves both
		/// events.
		/// </summary>
		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
			EventHandler handler = new EventHandler(SingletonDomainUnload);
			// object is object of managed type
			AppDomain.CurrentDomain.DomainUnload += handler;
			AppDomain.CurrentDomain.ProcessExit += handler;
		}

		private static object @lock;
		internal static ModuleUninitializer _ModuleUninitializer;

		/// <summary>
		/// The lock object is created before the instance, so AddHandler can lock on it.
		/// </summary>
		[SecurityCritical]
		static ModuleUninitializer()
		{
			@lock = new object();
			_ModuleUninitializer = new ModuleUninitializer();
		}

		/// <summary>
		/// PrepareDelegate readies the handler for a constrained execution region before shutdown;
		/// pushing onto the Stack means the newest handler runs first.
		/// </summary>
		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			lock (@lock)
			{
				RuntimeHelpers.PrepareDelegate(handler);
				this.Push(handler);
			}
		}

		[PrePrepareMethod]
		[SecurityCritical]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			lock (@lock)
			{
				foreach(EventHandler ev in this)
				{
					ev(source, arguments);
				}
			}
		}
	}

	[Serializable]
	internal class Exception : System.Exception
	{
		public Exception(string message) : base(message) { }
		public Exception(string message, System.Exception innerException) : base(message, innerException) { }
		protected Exception(
		  System.Runtime.Serialization.SerializationInfo info,
		  System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}

	[Serializable]
	internal class ModuleLoadException: System.Exception 
	{
		public ModuleLoadException(string message) : base(message) { }
		public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException) { }
		protected ModuleLoadException(
		  System.Runtime.Serialization.SerializationInfo info,
		  System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
	}

	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		/// <summary>
		/// The nested exception is kept apart from InnerException, which holds the primary one.
		/// </summary>
		public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException) { NestedException = nestedException; }
		protected ModuleLoadExceptionHandlerException(
		  System.Runtime.Serialization.SerializationInfo info,
		  System.Runtime.Serialization.StreamingContext context) : base(info, context) {
			// Reads the value that GetObjectData stored under the same "NestedException" key; the
			// two key strings must match.
			NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
		}
		private const string formatString =
			"\n"
			+ "{0}: {1}\n"
			+ "--- Start of primary exception ---\n"
			+ "{2}\n"
			+ "--- End of primary exception ---\n"
			+ "\n"
			+ "--- Start of nested exception ---\n"
			+ "{3}\n"
			+ "--- End of nested exception ---\n";

		public System.Exception NestedException
		{
			get { return this.nested; }
			set { this.nested = value; }
		}
		private System.Exception nested;

		/// <summary>
		/// Fills formatString with the type, the message, the primary exception text and the nested
		/// exception text; a missing inner or nested exception leaves an empty section between its
		/// markers.
		/// </summary>
		public override string ToString()
		{
			string innerExceptionText;
			if (this.InnerException != null)
				innerExceptionText = InnerException.ToString();
			else
				innerExceptionText = String.Empty;

			string nestedExceptionText;
			if (this.NestedException != null)
				nestedExceptionText = NestedException.ToString();
			else
				nestedExceptionText = String.Empty;

			object[] formatArgs = new object[]
			{
				this.GetType(),
				(this.Message != null) ? this.Message : String.Empty,
				(innerExceptionText != null) ? innerExceptionText : String.Empty,
				(nestedExceptionText != null) ? nestedExceptionText : String.Empty,
			};
			return String.Format(formatString, formatArgs);
		}
		/// <summary>
		/// Adds the nested exception after the base fields, so deserialization can restore it.
		/// </summary>
		[SecurityCritical]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("NestedException", NestedException, typeof(System.Exception));
		}
	}

	[Serializable]
	internal class OpenMPWithMultipleAppdomainsException: System.Exception 
	{
		/// <summary>
		/// Parameterless constructor, so the message is the base default.
		/// </summary>
		public OpenMPWithMultipleAppdomainsException() { }
		protected OpenMPWithMultipleAppdomainsException(
		  System.Runtime.Serialization.SerializationInfo info,
		  System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}
}
