using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ControlHost
{
    /// <summary>
    /// Does the part of the web page that hosts an ActiveX control: puts the control on a form,
    /// then calls its public methods, one line of standard input each: "Method arg1 arg2 ...".
    /// An argument "@file" passes the text of that file.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Windows Forms and ActiveX controls need a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ControlHost.exe <dll> <full class name>");
                Environment.Exit(2);
            }
            // the control's own references, such as the reader of its resources, stand beside it
            string controlFolder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            // Returns null when no such file stands beside the control, so the load fails as it
            // would without the handler.
            AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e)
            {
                string file = Path.Combine(controlFolder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            // The class must derive from Control; GetType with true throws if the class is not
            // found.
            Control control = (Control)Activator.CreateInstance(Assembly.LoadFrom(args[0]).GetType(args[1], true));
            Form page = new Form();
            page.Text = args[1];
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            page.Show();
            // Lets the form appear before the first call.
            Application.DoEvents();

            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                {
                    try
                    {
                        Call(control, line);
                    }
                    catch (Exception e)
                    {
                        // as the page's script error: told, and the next line goes on
                        Console.WriteLine(line + ": " + (e.InnerException ?? e).Message);
                    }
                }
                Application.DoEvents();
            }
            page.Close();
            control.Dispose();
        }

        public static void Call(object target, string line)
        {
            // Splits on whitespace, so an argument containing spaces must come from an @file.
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            MethodInfo method = null;
            foreach (MethodInfo candidate in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                int inputs = 0;
                foreach (ParameterInfo parameter in candidate.GetParameters())
                {
                    inputs += parameter.IsOut ? 0 : 1;
                }
                // A method matches by name and by its count of non-out parameters, where ref
                // parameters count. If several match, the last in GetMethods order wins.
                if (candidate.Name == words[0] && inputs == words.Length - 1)
                {
                    method = candidate;
                }
            }
            if (method == null)
            {
                Console.WriteLine("no method " + words[0] + " with " + (words.Length - 1) + " arguments");
                return;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            int next = 1;
            for (int i = 0; i < parameters.Length; i++)
            {
                if (!parameters[i].IsOut)
                {
                    string word = words[next++];
                    if (word.StartsWith("@"))
                    {
                        word = File.ReadAllText(word.Substring(1));
                    }
                    Type type = parameters[i].ParameterType;
                    // A ref parameter is converted to its element type; for example, "3" for an
                    // int parameter becomes 3.
                    values[i] = Convert.ChangeType(word, type.IsByRef ? type.GetElementType() : type);
                }
            }
            // Invoke writes out values back into values, which are printed below.
            object result = method.Invoke(target, values);
            if (method.ReturnType != typeof(void))
            {
                Console.WriteLine(words[0] + " = " + result);
            }
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].IsOut)
                {
                    Console.WriteLine(parameters[i].Name + " = " + values[i]);
                }
            }
        }
    }
}
