/*
 * Writes per-module CSV log files whose folder and thresholds come from a logger.ini beside the
 * application, and records its own failures in a logger.error file in the same folder.
 * LogWriter.AddLogEntry drops entries above the configured level, formats the rest with
 * MessageToString, gets a path from LogUtils.GetLogFileName and passes the line to a
 * ModuleLogWriter cached for that path. LogUtils fills its static settings under a lock on the
 * first getter call, and stamps each log file name with the initialization time and the process
 * id. In compact mode, file names, function names and message texts are replaced by numeric codes
 * kept in MsgMap files, and message arguments are Base64-encoded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

public class LogUtils
{
	/// <summary>
	/// Returns the LogFolder value from logger.ini with {Home} expanded; if the file has no
	/// LogFolder line, the folder stays null and null is returned.
	/// </summary>
	public static string GetLogFolder()
	{
		try
		{
			if (!m_isInitialized)
			{
				Initialize();
			}
			return m_logFolder;
		}
		catch (Exception e)
		{
			DumpDiag("LogUtils::GetLogFolder" + ":" + e.Message);
		}
		return "";
	}

	/// <summary>
	/// The suffix is fixed once per process, so repeated calls for the same module always give the
	/// same path, and a new process gets new files because the time and pid differ.
	/// </summary>
	public static string GetLogFileName(string module)
	{
		string rv = null;
		try
		{
			if (!m_isInitialized)
			{
				Initialize();
			}
			rv = m_logFileNameBase + module + m_logFileNameSufix;
			return rv;
		}
		catch (Exception e)
		{
			DumpDiag("LogUtils::GetLogFileName" + ":" + e.Message);
		}
		return "";
	}

	/// <summary>
	/// An entry is kept when its level is numerically at or below this value, so 0 (the default)
	/// keeps only errors (E_ERROR = 0), while 9 also keeps warnings and info.
	/// </summary>
	public static int GetLogLevel()
	{
		try
		{
			if (!m_isInitialized) Initialize();
			return m_logLevel;
		}
		catch (Exception e)
		{
			DumpDiag("LogUtils::GetLogLevel" + ":" + e.Message);
		}
		return 0;
	}

	/// <summary>
	/// A value of 1 switches LogWriter and ModuleLogWriter to the coded format; the field defaults
	/// to 0, but the fallback after an exception here is 1.
	/// </summary>
	public static int GetCompactMode()
	{
		try
		{
			if (!m_isInitialized)
			{
				Initialize();
			}
				return m_compactMode;
		}
		catch (Exception e)
		{
			DumpDiag("LogUtils::GetCompactMode" + ":" + e.Message);
		}
		return 1;
	}

	/// <summary>
	/// Value of the SessionLog= setting, 0 when absent or not an integer.
	/// </summary>
	public static int GetSessionLog()
	{
		try
		{
			if (!m_isInitialized)
			{
				Initialize();
			}
			return m_sessionLog;
		}
		catch (Exception e)
		{
			DumpDiag("LogUtils::GetSessionLog" + ":" + e.Message);
		}
		return 0;
	}

	/// <summary>
	/// Value of the SessionLogLvl= setting; a line holding it does not also match the SessionLog=
	/// key, because "Lvl" comes between "SessionLog" and "=".
	/// </summary>
	public static int GetSessionLogLevel()
	{
		try
		{
			if (!m_isInitialized)
			{
				Initialize();
			}
			return m_sessionLogLevel;
		}
		catch (Exception e)
		{
			DumpDiag("LogUtils::GetSessionLogLevel" + ":" + e.Message);
		}
		return 0;
	}

	/// <summary>
	/// The id is looked up once and then cached; a concurrent first call may look it up twice, but
	/// both calls store the same value.
	/// </summary>
	public static int GetPid()
	{
		if (0 == m_pid)
		{
			m_pid = Process.GetCurrentProcess().Id;
		}
		return m_pid;
	}

	public static int GetTid()
	{
		return Thread.CurrentThread.ManagedThreadId;
	}

	public static string IntToString(int val)
	{
		return val.ToString();
	}

	/// <summary>
	/// Uppercase hex without a prefix, e.g. 255 gives "FF".
	/// </summary>
	public static string IntToHexString(int val)
	{
		return val.ToString("X");
	}

	/// <summary>
	/// Opens, appends to and closes logger.error on every call, swallowing all exceptions so a
	/// diagnostic never throws; before Initialize sets the file name it is null, the constructor
	/// throws, and the message is dropped.
	/// </summary>
	public static void DumpDiag(string message)
	{
		StreamWriter file = null;
		try
		{
			file = new StreamWriter(m_logErrorFileName, true);
			file.WriteLine(message);
			file.Flush();
			file.Close();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// The getters test m_isInitialized without the lock, and this second test inside the lock
	/// ensures that only the first caller does the work; the flag is set last, so if a step throws,
	/// a later getter tries again.
	/// </summary>
	private static void Initialize()
	{
		lock (m_lockVar)
		{
			object[] args;
			try
			{
				if (!m_isInitialized)
				{
					m_homeFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
					m_logConfigFileName = m_homeFolder + "\\logger.ini";
					m_logErrorFileName = m_homeFolder + "\\logger.error";

					// Must run after m_homeFolder is set, since {Home} in LogFolder is replaced
					// with it, and before m_logFolder is used for the base name.
					ReadAndParseIniFile();

					m_logFileNameBase = m_logFolder + "\\";
					m_time = DateTime.Now;
					args = new object[] { m_time.Year, m_time.Month, m_time.Day, m_time.Hour, m_time.Minute, m_time.Second, GetPid() };
					// Alignment pads with spaces, which the next line turns into zeros: hour 9,
					// minute 5, second 7 format as "_ 9 5 7" and become "_090507".
					m_logFileNameSufix = String.Format("_{0,4}{1,2:0}{2,2:0}_{3,2:0}{4,2:0}{5,2:0}_{6}.csv", args);
					m_logFileNameSufix = m_logFileNameSufix.Replace(" ", "0");
					m_isInitialized = true;
				}
				return;
			}
			catch (Exception e)
			{
				DumpDiag("LogUtils::Initialize" + ":" + e.Message);
				return;
			}
		}
	}

	/// <summary>
	/// Every line is tested against every key with Contains, and only the key text is removed, so
	/// any other text on the line stays in the value; later lines override earlier ones; a missing
	/// file is logged to logger.error and the defaults stay.
	/// </summary>
	private static void ReadAndParseIniFile()
	{
		string line = null;
		StreamReader file = null;
		try
		{
			file = new StreamReader(m_logConfigFileName);
			while (!file.EndOfStream)
			{
				line = file.ReadLine();
				if (line.Contains("LogFolder="))
				{
					m_logFolder = line;
					m_logFolder = m_logFolder.Replace("LogFolder=", "");
					m_logFolder = m_logFolder.Replace("{Home}", m_homeFolder);
				}
				if (line.Contains("LogLevel="))
				{
					string param = line.Replace("LogLevel=", "");
					m_logLevel = ParseSetting(param, m_logLevel);
				}
				if (line.Contains("CompactMode="))
				{
					string param = line.Replace("CompactMode=", "");
					m_compactMode = ParseSetting(param, m_compactMode);
				}
				if (line.Contains("SessionLog="))
				{
					string param = line.Replace("SessionLog=", "");
					m_sessionLog = ParseSetting(param, m_sessionLog);
				}
				if (line.Contains("SessionLogLvl="))
				{
					string param = line.Replace("SessionLogLvl=", "");
					m_sessionLogLevel = ParseSetting(param, m_sessionLogLevel);
				}
			}
			file.Close();
		}
		catch (Exception e)
		{
			DumpDiag("LogUtils::ReadAndParseIniFile" + ":" + e.Message);
		}
		finally
		{
			if (file != null)
			{
				file.Close();
			}
		}
		return;
	}

	/// <summary>
	/// Keeps the previous value and logs the raw text when parsing fails, so a bad line does not
	/// reset an earlier setting.
	/// </summary>
	private static int ParseSetting(string param, int current)
	{
		int value;
		if (int.TryParse(param, out value))
		{
			return value;
		}
		DumpDiag("LogUtils::ReadAndParseIniFile" + ":" + param);
		return current;
	}

	public const int kMaxBackupFileDepth = 10;
	private static int TIMESTAMP_BUFF_SIZE = 100;
	private static int ITOA_BUFF_SIZE = 20;
	private static int SUFIX_BUFF_SIZE = 100;
	private static int LINE_BUFF_SIZE = 1000;
	private static string m_logConfigFileName = null;
	private static string m_logErrorFileName = null;
	private static string m_homeFolder = null;
	private static string m_processName = null;
	private static string m_logFolder = null;
	private static string m_logFileNameBase = null;
	private static string m_logFileNameSufix = null;
	private static int m_logLevel = 0;
	private static int m_compactMode = 0;
	private static int m_sessionLog = 0;
	private static int m_sessionLogLevel = 0;
	private static int m_pid = 0;
	private static bool m_isInitialized = false;
	/// <summary>
	/// Time of initialization, shared by every log and map file name of this process.
	/// </summary>
	private static DateTime m_time;
	/// <summary>
	/// Identical string literals are interned, so this is the same object as LogWriter's lock and
	/// the two classes serialize against each other; monitors are re-entrant, so Initialize reached
	/// from inside LogWriter.AddLogEntry does not block.
	/// </summary>
	private static string m_lockVar = "lock var";
}

/// <summary>
/// Owns one CSV file: entries within the level are written and flushed at once, entries above it
/// wait in a queue holding the latest 1000 and are written before the next kept entry, and the file
/// rolls over by line count.
/// </summary>
internal class ModuleLogWriter : IDisposable
{
	public ModuleLogWriter(string fileName)
	{
		m_fileName = fileName;
		m_isInitialized = false;
		m_maxLineNo = 65536;
		m_currentLineNo = 0;
		m_maxQueueMessages = 1000;
		m_nonErrorMessages = new Queue<string>();
	}

	public void AddLogEntry(int logLevel, string logEntry)
	{
		// Serializes all writes to this instance's file.
		lock (this)
		{
			try
			{
				if (logLevel <= LogUtils.GetLogLevel())
				{
					int newLineNo;
					if (!m_isInitialized)
					{
						Initialize();
					}
					while (m_nonErrorMessages.Count > 0)
					{
						m_file.WriteLine(m_nonErrorMessages.Dequeue());
						m_currentLineNo++;
					}
					m_file.WriteLine(logEntry);
					m_file.Flush();
					newLineNo = m_currentLineNo + 1;
					m_currentLineNo = newLineNo;
					// With a queue of 1000 and a limit of 65536, rollover happens once 64536 entry
					// lines have been counted; header lines are not counted.
					if (m_maxQueueMessages + newLineNo >= m_maxLineNo)
					{
						// The file is closed before LogBackup.PerformBackup runs on its path;
						// Initialize then opens that path again, and StreamWriter(path) truncates
						// it, so the new file starts with a fresh header.
						ShutDown();
						LogBackup.PerformBackup(m_fileName);
						Initialize();
						m_currentLineNo = 0;
					}
				}
				else if (LogUtils.GetLogLevel() < logLevel)
				{
					m_nonErrorMessages.Enqueue(logEntry);
					if (m_nonErrorMessages.Count > m_maxQueueMessages)
					{
						// Drops the oldest queued entry, keeping at most m_maxQueueMessages.
						m_nonErrorMessages.Dequeue();
					}
				}
			}
			catch (Exception e)
			{
				LogUtils.DumpDiag("ModuleLogWriter::AddLogEntry" + ":" + e.Message);
			}
		}
	}

	/// <summary>
	/// Creates or truncates the file and writes a header matching the compact or full column set
	/// plus a blank line; a failure leaves m_isInitialized false, so the next kept entry retries
	/// the open.
	/// </summary>
	public void Initialize()
	{
		try
		{
			if (!m_isInitialized)
			{
				m_file = new StreamWriter(m_fileName);
				if (1 == LogUtils.GetCompactMode())
				{
					m_file.WriteLine("Date, Time, Log level, Thread ID, Session ID, File, Method, Message Code, Params");
				} else {
					m_file.WriteLine("Date, Time, Log level, Thread ID, Session ID, File, Method, Message");
				}
				m_file.WriteLine();
				m_file.Flush();
				m_isInitialized = true;
			}
		}
		catch (Exception e)
		{
			LogUtils.DumpDiag("ModuleLogWriter::Initialize" + ":" + e.Message);
		}
	}
	public void ShutDown()
	{
		try
		{
			if (m_isInitialized)
			{
				m_file.Close();
				m_isInitialized = false;
			}
		}
		catch (Exception e)
		{
			LogUtils.DumpDiag("ModuleLogWriter::ShutDown" + ":" + e.Message);
		}
	}

	/// <summary>
	/// Releases nothing; only ShutDown closes the file.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	private string m_fileName;
	private StreamWriter m_file;
	private bool m_isInitialized;
	private int m_maxLineNo;
	private int m_currentLineNo;
	private Queue<string> m_nonErrorMessages;
	private int m_maxQueueMessages;
}

/// <summary>
/// Two-way table between strings and sequential integer codes, saved as an XML-serialized
/// List&lt;string&gt; whose index is the code.
/// </summary>
public class MsgMap
{
	public MsgMap(string fileName)
	{
		m_fileName = fileName;
		m_strings = new List<string>();
		m_strToCodeMap = new Dictionary<string, int>();
	}
	public void Load()
	{
		try
		{
			if (System.IO.File.Exists(m_fileName))
			{
				System.IO.TextReader tr;
				System.Xml.Serialization.XmlSerializer sr = new System.Xml.Serialization.XmlSerializer(m_strings.GetType());
				tr = new System.IO.StreamReader(m_fileName);
				m_strings = (List<string>) sr.Deserialize(tr);
				tr.Close();
			}
		}
		catch (Exception e)
		{
			Console.WriteLine(e.Message);
		}
	}
	/// <summary>
	/// Rewrites the whole file from the list; errors go to the console, not to logger.error.
	/// </summary>
	public void Save()
	{
		try
		{
			if (System.IO.File.Exists(m_fileName))
			{
				System.IO.File.Delete(m_fileName);
			}
			System.Xml.Serialization.XmlSerializer sr = new System.Xml.Serialization.XmlSerializer(m_strings.GetType());
			System.IO.TextWriter tw = new System.IO.StreamWriter(m_fileName);
			sr.Serialize(tw, m_strings);
			tw.Flush();
			tw.Close();
		}
		catch (Exception e)
		{
			Console.WriteLine(e.Message);
		}
	}
	/// <summary>
	/// A new string gets the current count as its code, so the first three distinct strings get 0,
	/// 1 and 2; a repeat returns its stored code, and each new string triggers a full Save.
	/// </summary>
	public int StringToCode(string str)
	{
		int rv;
		if (!m_strToCodeMap.TryGetValue(str, out rv))
		{
			rv = m_strings.Count;
			m_strings.Add(str);
			m_strToCodeMap[str] = rv;
			Save();
		}
		return rv;
	}
	/// <summary>
	/// Codes at or past the end give ""; a negative code makes the list indexer throw.
	/// </summary>
	public string CodeToString(int code)
	{
		if (code < m_strings.Count)
		{
			return m_strings[code];
		}
		return "";
	}

	private string m_fileName;
	private List<string> m_strings;
	private Dictionary<string, int> m_strToCodeMap;
}

/// <summary>
/// Level constants: a lower number is more severe, matching the "at or below the configured level"
/// rule in LogUtils.GetLogLevel.
/// </summary>
internal class LogWriter
{
	internal const int E_ERROR = 0;
	internal const int E_WARNING = 3;
	internal const int E_INFO = 9;

	/// <summary>
	/// The level test runs before the lock, so a filtered entry costs only one getter call; writers
	/// are cached by full log path, so each path has one ModuleLogWriter per process.
	/// </summary>
	public static void AddLogEntry(int logLevel, string fileName, string functionName, int sessionId, string message, params object[] args)
	{
		string moduleName = null;
		ModuleLogWriter modLogWriter = null;

		if (LogUtils.GetLogLevel() < logLevel)
		{
			return;
		}
		lock (m_lockVar)
		{
			try
			{
				if (String.IsNullOrEmpty(fileName))
				{
					// The replaced name also shows in the File column, since MessageToString
					// receives this value.
					fileName = "unknown";
					moduleName = LogUtils.GetLogFileName(fileName);
				}
				else
				{
					moduleName = GetModuleName(fileName);
					if (String.IsNullOrEmpty(moduleName) || "." == moduleName || "n/a" == moduleName)
					{
						moduleName = "unknown";
					}
					moduleName = LogUtils.GetLogFileName(moduleName);
				}

				string fullEntry = MessageToString(logLevel, fileName, functionName, sessionId, message, args);

				if (!m_modLogWriters.TryGetValue(moduleName, out modLogWriter))
				{
					modLogWriter = new ModuleLogWriter(moduleName);
					m_modLogWriters[moduleName] = modLogWriter;
				}
				modLogWriter.AddLogEntry(logLevel, fullEntry);
			}
			catch (Exception e)
			{
				LogUtils.DumpDiag("LogWriter::AddLogEntry" + ":" + e.Message);
			}
		}
	}

	/// <summary>
	/// Keeps the last two backslash-separated parts of a path and caches the result:
	/// "C:\src\app\Main.cs" gives "app\Main.cs", "dir\Main.cs" gives "Main.cs", and "Main.cs" stays
	/// whole because begin goes from -1 to 0.
	/// </summary>
	private static string GetLocation(string fileName)
	{
		string rv;
		try
		{
			if (!m_fullToShortFN.TryGetValue(fileName, out rv))
			{
				int slash = fileName.LastIndexOf('\\');
				int prevSlash = (slash > 0) ? fileName.LastIndexOf('\\', slash - 1) : -1;
				int begin = (prevSlash < 0) ? slash : prevSlash;
				begin++;
				rv = fileName.Substring(begin, fileName.Length - begin);
				m_fullToShortFN[fileName] = rv;
			}
			return rv;
		}
		catch (Exception e)
		{
			LogUtils.DumpDiag("LogWriter::GetLocation" + ":" + e.Message);
		}
		return "";
	}

	/// <summary>
	/// Ignores the content of the file name: every name maps to the current process name, cached
	/// per name, so all entries of a process share one log file.
	/// </summary>
	private static string GetModuleName(string fileName)
	{
		string rv = null;
		try
		{
			rv = "";
			if (!m_fullToShortMN.TryGetValue(fileName, out rv))
			{
				rv = Process.GetCurrentProcess().ProcessName;
				m_fullToShortMN[fileName] = rv;
			}
			return rv;
		}
		catch (Exception e)
		{
			LogUtils.DumpDiag("LogWriter::GetModuleName" + ":" + e.Message);
		}
		return "";
	}

	/// <summary>
	/// Compact mode writes the date as (month &lt;&lt; 5) + day (month 2, day 5 gives 69) and the
	/// time as milliseconds since midnight in hex (01:00:00.000 gives 3600000, "36EE80").
	/// </summary>
	private static string MessageToString(int logLevel, string fileName, string functionName, int sessionId, string message, params object[] args)
	{
		StringBuilder builder;
		try
		{
			builder = new StringBuilder();
			// Map files are named through GetLogFileName, so they sit with the logs and carry the
			// same time and pid suffix.
			if (1 == LogUtils.GetCompactMode() && null == m_msgMap)
			{
				InitStrMaps();
			}
			DateTime time = DateTime.Now;
			if (1 == LogUtils.GetCompactMode())
			{
				int num = (time.Month << 5) + time.Day;
				builder.Append((num).ToString());
			}
			else
			{
				builder.Append(time.ToShortDateString());
			}
			builder.Append(",");
			if (1 == LogUtils.GetCompactMode())
			{
				int num = ((time.Hour * 60) + time.Minute) * 60 + time.Second;
				num = num * 1000 + time.Millisecond;
				builder.Append(LogUtils.IntToHexString(num));
			}
			else
			{
				builder.Append(time.ToString("HH:mm:ss:f"));
			}
			builder.Append(",");
			if ((0 == LogUtils.GetCompactMode()))
			{
				if (logLevel == E_ERROR) builder.Append("error");
				else if (logLevel == E_WARNING) 	builder.Append("warning");
				else if (logLevel == E_INFO) builder.Append("info");
				else builder.Append(LogUtils.IntToString(logLevel));
			}
			else
			{
				builder.Append(LogUtils.IntToString(logLevel));
			}
			builder.Append(",");
			builder.Append(LogUtils.IntToHexString(LogUtils.GetTid()));
			builder.Append(",");
			if (sessionId >= 0)
			{
				builder.Append(LogUtils.IntToHexString(sessionId));
			}
			else
			{
				builder.Append("-");
			}
			builder.Append(",");
			if (1 == LogUtils.GetCompactMode())
			{
				int num = m_fileMap.StringToCode(GetLocation(fileName));
				builder.Append(num.ToString());
			}
			else
			{
				builder.Append(GetLocation(fileName));
			}
			builder.Append(",");
			if (1 == LogUtils.GetCompactMode())
			{
				int num = m_funcMap.StringToCode(functionName);
				builder.Append(num.ToString());
			}
			else
			{
				builder.Append(functionName);
			}
			builder.Append(",");
			if (1 == LogUtils.GetCompactMode())
			{
				int num = m_msgMap.StringToCode(message);
				builder.Append(num.ToString());
				if (args.Length > 0)
				{
					builder.Append(",");
					foreach (object item in args)
					{
						string param = item.ToString();
						// Each argument's text is Base64 of its UTF-16 bytes followed by ";", e.g.
						// 7 gives "NwA=;".
						string b64Param = Convert.ToBase64String(Encoding.Unicode.GetBytes(param));
						builder.Append(b64Param);
						builder.Append(";");
					}
				}
			}
			else
			{
				// String.Format runs only when there are arguments, so braces in a plain message
				// are written literally.
				if (args.Length > 0)
				{
					message = String.Format(message, args);
				}
				builder.Append(message);
			}
			string rv = builder.ToString();
			return rv;
		}
		catch (Exception e)
		{
			LogUtils.DumpDiag("LogWriter::MessageToString" + ":" + e.Message);
		}
		return "";
	}

	private static void InitStrMaps()
	{
		m_msgMap = new MsgMap(LogUtils.GetLogFileName("map_message_to_code"));
		m_fileMap = new MsgMap(LogUtils.GetLogFileName("map_file_to_code"));
		m_funcMap = new MsgMap(LogUtils.GetLogFileName("map_function_to_code"));
	}
	private static bool StrMapInitialized()
	{
		return (!(null == m_msgMap));
	}

	private static Dictionary<string, string> m_fullToShortFN = new Dictionary<string, string>();
	private static Dictionary<string, string> m_fullToShortMN = new Dictionary<string, string>();
	/// <summary>
	/// Keyed by the full log path from LogUtils.GetLogFileName.
	/// </summary>
	private static Dictionary<string, ModuleLogWriter> m_modLogWriters = new Dictionary<string, ModuleLogWriter>();
	private static MsgMap m_msgMap = null;
	private static MsgMap m_fileMap = null;
	private static MsgMap m_funcMap = null;
	private static string m_lockVar = "lock var";
}
