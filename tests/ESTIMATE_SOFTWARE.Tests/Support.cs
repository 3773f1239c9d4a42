/*
 * Test plumbing: it starts one local database server process per test run from db/ESTIMATE.sql,
 * points the app's ESTIMATE connection string and appSettings at it, and runs each test body on
 * one STA UI thread. Env.Init must run before anything else; Db and Ui.Run call it, and it does
 * its work only once. Ui.Run marshals the body onto the thread Ui.Start created, disposes the
 * forms left open, and restores appSettings to the defaults Init captured. The other Ui helpers
 * use reflection on form and control internals to type, click, press keys and collect message-box
 * texts. Parallel test execution is disabled because all tests share this thread, database and
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Internal;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ESTIMATE_SOFTWARE.Tests
{
    /// <summary>
    /// The SQL Server stand-in on a fresh database made from db/ESTIMATE.sql, started once per run,
    /// and the settings the forms read.
    /// </summary>
    public static class Env
    {
        /// <summary>
        /// Guards Init, so only one server is started even if it is called from several threads.
        /// </summary>
        static readonly object gate = new object();
        static Process server;
        static NameValueCollection defaults;

        /// <summary>
        /// Walks up from the test binaries folder to the first folder holding
        /// ESTIMATE_SOFTWARE.csproj; the server and SQL script paths are built from it.
        /// </summary>
        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "ESTIMATE_SOFTWARE.csproj")))
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                return dir;
            }
        }

        public static void Init()
        {
            lock (gate)
            {
                if (server != null) return;
                // Each run gets a uniquely named database file in the temp folder, which Stop
                // deletes again.
                string db = Path.Combine(Path.GetTempPath(), "estimate-test-" + Guid.NewGuid().ToString("N") + ".db");
                string dll = Path.Combine(Root, "stubs", "SqlServer", "bin", "Release", "net10.0", "SqlServer.dll");
                // The arguments are the server dll, the database file, the schema script and a
                // trailing 0.
                var info = new ProcessStartInfo("dotnet", "\"" + dll + "\" \"" + db + "\" \"" + Path.Combine(Root, "db", "ESTIMATE.sql") + "\" 0")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                };
                server = Process.Start(info);
                string line;
                // Blocks until the server prints its listening line, and the port is the text
                // after that line's last colon. If the output ends first, the server failed to
                // start.
                while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on ")) { }
                if (line == null) throw new InvalidOperationException("the SQL Server stand-in did not start");
                string port = line.Substring(line.LastIndexOf(':') + 1).Trim();
                // Kills the server and deletes its database when the test domain unloads or the
                // process exits.
                AppDomain.CurrentDomain.DomainUnload += (s, e) => Stop(db);
                AppDomain.CurrentDomain.ProcessExit += (s, e) => Stop(db);

                var cs = ConfigurationManager.ConnectionStrings["ESTIMATE"];
                Writable(cs);
                cs.ConnectionString = Regex.Replace(cs.ConnectionString, @"127\.0\.0\.1,\d+", "127.0.0.1," + port);
                // Copies the loaded appSettings as defaults, then replaces ConfigurationManager's
                // private config-system field with a Settings wrapper holding another copy, so
                // later appSettings reads see the values tests set.
                defaults = new NameValueCollection(ConfigurationManager.AppSettings);
                FieldInfo system = typeof(ConfigurationManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic)
                    .First(f => f.FieldType == typeof(IInternalConfigSystem));
                system.SetValue(null, new Settings((IInternalConfigSystem)system.GetValue(null), new NameValueCollection(defaults)));
            }
        }

        static void Stop(string db)
        {
            // Every error is ignored, so a server that has already exited or a file that cannot be
            // deleted does not interrupt shutdown.
            try { if (!server.HasExited) server.Kill(); server.WaitForExit(5000); File.Delete(db); } catch { }
        }

        // The connection string is read-only once loaded; the run points it at the stand-in in memory.
        static void Writable(ConfigurationElement element)
        {
            // Clears every bool field whose name contains "readonly", on the element's own type
            // and on each base type.
            for (Type t = element.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.FieldType == typeof(bool) && f.Name.ToLower().Contains("readonly")) f.SetValue(element, false);
        }

        // Hands the forms an appSettings collection that tests may change, as if App.config said so.
        sealed class Settings : IInternalConfigSystem
        {
            readonly IInternalConfigSystem inner;
            internal readonly NameValueCollection Values;
            internal Settings(IInternalConfigSystem inner, NameValueCollection values) { this.inner = inner; Values = values; }
            /// <summary>
            /// Only appSettings is answered from Values; every other section still comes from the
            /// wrapped system.
            /// </summary>
            public object GetSection(string name) { return name == "appSettings" ? Values : inner.GetSection(name); }
            public void RefreshConfig(string name) { inner.RefreshConfig(name); }
            public bool SupportsUserConfig { get { return inner.SupportsUserConfig; } }
        }

        static NameValueCollection Values
        {
            get
            {
                // Calls Init first, so the field already holds a Settings instance when it is
                // cast.
                Init();
                return ((Settings)typeof(ConfigurationManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic)
                    .First(f => f.FieldType == typeof(IInternalConfigSystem)).GetValue(null)).Values;
            }
        }

        /// <summary>Sets an appSettings value; Ui.Run puts every setting back when its body ends.</summary>
        public static void Setting(string key, string value)
        {
            Values[key] = value;
        }

        internal static void RestoreSettings()
        {
            // Puts back exactly the defaults Init captured, which also drops keys a test added.
            Values.Clear();
            Values.Add(defaults);
        }
    }

    /// <summary>Straight SQL on the stand-in; args bind to @p0, @p1, ...</summary>
    public static class Db
    {
        static T With<T>(string sql, object[] args, Func<SqlCommand, T> run)
        {
            // Every call opens its own connection, binds each argument as @p0, @p1 and so on with
            // null sent as DBNull, runs the command and disposes both.
            Env.Init();
            using (var con = new SqlConnection(ConfigurationManager.ConnectionStrings["ESTIMATE"].ConnectionString))
            using (var cmd = new SqlCommand(sql, con))
            {
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
                con.Open();
                return run(cmd);
            }
        }

        public static DataTable Query(string sql, params object[] args)
        {
            return With(sql, args, cmd => { var dt = new DataTable(); new SqlDataAdapter(cmd).Fill(dt); return dt; });
        }

        public static object Scalar(string sql, params object[] args)
        {
            return With(sql, args, cmd => cmd.ExecuteScalar());
        }

        public static int Exec(string sql, params object[] args)
        {
            return With(sql, args, cmd => cmd.ExecuteNonQuery());
        }
    }

    /// <summary>Drives the forms on one UI thread, as a user would.</summary>
    public static class Ui
    {
        /// <summary>
        /// A hidden form owned by the UI thread; Invoke on it runs code on that thread.
        /// </summary>
        static Form marshal;

        static void Start()
        {
            if (marshal != null) return;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                // Reading Handle creates the window on this thread, which Invoke needs; only after
                // that is the waiting caller released.
                marshal = new Form { ShowInTaskbar = false };
                IntPtr handle = marshal.Handle;
                ready.Set();
                Application.Run();
            });
            // WinForms needs a single-threaded apartment, and a background thread does not keep
            // the process alive.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        /// <summary>Runs the test body on the UI thread, then closes what it opened and puts the settings back.</summary>
        public static void Run(Action body)
        {
            Env.Init();
            Start();
            ExceptionDispatchInfo error = null;
            // Invoke blocks until the body finishes on the UI thread. An exception is captured and
            // rethrown here on the test thread with its original stack, after forms are disposed
            // and settings restored, so a failing test leaves no forms or changed settings behind.
            marshal.Invoke((Action)(() =>
            {
                try { body(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                finally
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != marshal).ToList())
                        f.Dispose();
                }
            }));
            Env.RestoreSettings();
            if (error != null) error.Throw();
        }

        /// <summary>Creates the form as Program does and shows it, which runs its Load.</summary>
        public static T Open<T>() where T : Form
        {
            // Uses the parameterless constructor. Show runs Load, and DoEvents handles the
            // messages it queued before the test goes on.
            T form = (T)Activator.CreateInstance(typeof(T));
            form.Show();
            form.Activate();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(Form form, string name) where T : class
        {
            // Searches the form's type and each base type for a field of that name, public or not,
            // and casts its value to T.
            for (Type t = form.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return (T)f.GetValue(form);
            }
            throw new MissingFieldException(form.GetType().Name, name);
        }

        public static object Call(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                // Takes the first method with that name and argument count on the nearest type
                // that declares one; overloads with the same count are not told apart.
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                // Unwraps the reflection wrapper, so the caller sees the method's own exception.
                try { return m.Invoke(target, args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            throw new MissingMethodException(target.GetType().Name, method);
        }

        /// <summary>Double-clicks a cell of the row as a user would: the click puts the current cell on the row, then the grid raises CellMouseDoubleClick.</summary>
        public static void DoubleClick(DataGridView grid, int row)
        {
            // Column 1 of the row is made current first, as a real click would do, so the form's
            // handler sees that row as current.
            grid.CurrentCell = grid[1, row];
            Call(grid, "OnCellMouseDoubleClick", new DataGridViewCellMouseEventArgs(1, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0)));
        }

        /// <summary>Runs action, answers every MessageBox it opens with answer, and returns their texts in order.</summary>
        public static List<string> Messages(Action action, DialogResult answer = DialogResult.OK)
        {
            var texts = new List<string>();
            var seen = new HashSet<Form>();
            // Polls every 50 ms on the UI thread. A message box runs its own modal loop, so the
            // timer keeps firing while action is blocked inside it.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Only visible forms whose type name contains MessageBox count, and seen stops
                    // a box that is still closing from being recorded twice.
                    if (!f.GetType().Name.Contains("MessageBox") || !f.Visible || !seen.Add(f)) continue;
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    texts.Add((string)text.GetValue(f));
                    // Setting DialogResult closes the modal box and returns answer to the code
                    // that showed it.
                    f.DialogResult = answer;
                }
            };
            timer.Start();
            // The timer is stopped in finally, so it never outlives the action, even when the
            // action throws.
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return texts;
        }

        /// <summary>Focuses a control, then raises the form's KeyDown for the key.</summary>
        public static void Key(Form form, Control focus, Keys key)
        {
            // DoEvents lets the focus change settle before the form's OnKeyDown runs with that
            // key.
            if (focus != null) focus.Focus();
            Application.DoEvents();
            Call(form, "OnKeyDown", new KeyEventArgs(key));
        }

        /// <summary>Types text into a box and moves the focus on to next, which raises the box's Leave.</summary>
        public static void Leave(TextBox box, string text, Control next)
        {
            // The box gets focus first, so moving focus to next raises the box's Leave; DoEvents
            // then processes the resulting events.
            box.Focus();
            box.Text = text;
            next.Focus();
            Application.DoEvents();
        }

        public static List<Form> OpenForms(string typeName)
        {
            // Matches on the simple type name only, without the namespace.
            return Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == typeName).ToList();
        }
    }
}
