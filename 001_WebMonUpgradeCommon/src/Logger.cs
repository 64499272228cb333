namespace WebMon.Upgrade.Common
{
    using System.Diagnostics;
    using System;

    /// <summary>
    /// Simple logger. Uses Trace class as a base. Logger writes only 
    /// if Trace is enabled (#define TRACE).
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Adds formated line to output immediately. See <see cref="String.Format(String, Object[])">String.Format()</see>. 
        /// </summary>
        /// <param name="format">Format.</param>
        /// <param name="arguments">Arguments.</param>
        [Conditional("TRACE")]
        public static void Write(string format, params string[] arguments)
        {
            string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss\t");
            if (arguments != null && arguments.Length > 0)
            {
                line += String.Format(format, arguments);
            }
            else
            {
                line += format;
            }
            Trace.WriteLine(line);
        }

        /// <summary>
        /// Adds formated line to output immediately. See <see cref="String.Format(String, Object[])">String.Format()</see>. 
        /// </summary>
        /// <param name="format">Format.</param>
        /// <param name="ex">Exception.</param>
        [Conditional("TRACE")]
        public static void Write(string format, Exception ex)
        {
            Write(format, ex.ToString());
        }
    }
}
