// Example host: does a client program's (a planetarium's) part. It creates the driver and runs
// commands read from standard input, one a line, against its ITelescope interface:
//   get NAME | set NAME VALUE | call NAME ARGS... | register | unregister | quit
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ASCOM.Interface;

namespace ASCOM.EncoderDsc.Example
{
    public static class Program
    {
        // The driver, used only through the interface a client sees
        private static ITelescope m_telescope;

        // Hidden control owned by the main thread; the reader thread hands it each command
        private static Control m_uiThread;

        [STAThread]
        public static void Main()
        {
            // The driver makes forms, so it and every call to it live on this thread.
            m_telescope = new Telescope();
            m_uiThread = new Control();
            IntPtr handle = m_uiThread.Handle; // creates the window handle that Invoke needs

            Thread reader = new Thread(ReadCommands);
            reader.IsBackground = true;
            reader.Start();
            Application.Run();
        }

        /// <summary>
        /// Reads standard input; Invoke waits for each command, so output stays in order.
        /// </summary>
        private static void ReadCommands()
        {
            string sLine;
            while ((sLine = Console.ReadLine()) != null && sLine.Trim() != "quit")
            {
                string sCommand = sLine;
                m_uiThread.Invoke((MethodInvoker)delegate { RunCommand(sCommand); });
            }
            m_uiThread.BeginInvoke((MethodInvoker)Application.Exit);
        }

        private static void RunCommand(string a_sLine)
        {
            string[] asWords = a_sLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (asWords.Length == 0)
            {
                return;
            }
            try
            {
                Print(Execute(asWords));
            }
            catch (Exception e)
            {
                // Reflection wraps what the driver throws
                Exception error = (e is TargetInvocationException && e.InnerException != null) ? e.InnerException : e;
                Console.WriteLine(error.GetType().Name + ": " + error.Message);
            }
            Console.Out.Flush();
        }

        private static object Execute(string[] a_asWords)
        {
            string sVerb = a_asWords[0];
            int iArgs = a_asWords.Length - 2;
            if ((sVerb == "register" || sVerb == "unregister") && a_asWords.Length == 1)
            {
                // What the COM registration would do
                if (sVerb == "register")
                {
                    Telescope.RegisterASCOM(typeof(Telescope));
                }
                else
                {
                    Telescope.UnregisterASCOM(typeof(Telescope));
                }
                return "ok";
            }
            if (sVerb == "get" && iArgs == 0)
            {
                return FindProperty(a_asWords[1]).GetValue(m_telescope, null);
            }
            if (sVerb == "set" && iArgs == 1)
            {
                PropertyInfo property = FindProperty(a_asWords[1]);
                if (!property.CanWrite)
                {
                    throw new ArgumentException("ITelescope." + property.Name + " is read-only");
                }
                property.SetValue(m_telescope, ToType(a_asWords[2], property.PropertyType), null);
                return "ok";
            }
            if (sVerb == "call" && iArgs >= 0)
            {
                // The overload is chosen by its parameter count
                MethodInfo method = typeof(ITelescope).GetMethods().FirstOrDefault(
                    m => !m.IsSpecialName && m.Name == a_asWords[1] && m.GetParameters().Length == iArgs);
                if (method == null)
                {
                    throw new MissingMethodException("ITelescope has no method " + a_asWords[1] + " with " + iArgs + " parameter(s)");
                }
                ParameterInfo[] aParameters = method.GetParameters();
                object[] aoArgs = new object[iArgs];
                for (int i = 0; i < iArgs; i++)
                {
                    aoArgs[i] = ToType(a_asWords[i + 2], aParameters[i].ParameterType);
                }
                object result = method.Invoke(m_telescope, aoArgs);
                return method.ReturnType == typeof(void) ? "ok" : result;
            }
            throw new ArgumentException("usage: get NAME | set NAME VALUE | call NAME ARGS... | register | unregister | quit");
        }

        private static PropertyInfo FindProperty(string a_sName)
        {
            PropertyInfo property = typeof(ITelescope).GetProperty(a_sName);
            if (property == null)
            {
                throw new MissingMemberException("ITelescope has no property " + a_sName);
            }
            return property;
        }

        /// <summary>
        /// Converts typed text: enums by name, everything else with the invariant culture.
        /// </summary>
        private static object ToType(string a_sText, Type a_type)
        {
            if (a_type.IsEnum)
            {
                if (!Enum.GetNames(a_type).Contains(a_sText))
                {
                    throw new ArgumentException("'" + a_sText + "' is not one of " + string.Join(", ", Enum.GetNames(a_type)));
                }
                return Enum.Parse(a_type, a_sText);
            }
            return Convert.ChangeType(a_sText, a_type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prints a value on its own line, or a collection element by element.
        /// </summary>
        private static void Print(object a_value)
        {
            if (a_value is IEnumerable && !(a_value is string))
            {
                int iCount = 0;
                foreach (object element in (IEnumerable)a_value)
                {
                    IRate rate = element as IRate;
                    Console.WriteLine(rate != null ? Text(rate.Minimum) + " .. " + Text(rate.Maximum) : Text(element));
                    iCount++;
                }
                Console.WriteLine("(" + iCount + " element(s))");
            }
            else
            {
                Console.WriteLine(Text(a_value));
            }
        }

        private static string Text(object a_value)
        {
            return a_value == null ? "null" : Convert.ToString(a_value, CultureInfo.InvariantCulture);
        }
    }
}
