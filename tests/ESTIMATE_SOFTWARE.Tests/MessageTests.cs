/*
 * Starts a local message gateway process once per test run, points the application's SMS and
 * WhatsApp settings at it, and checks what the application sent by reading the gateway's log.
 * Gateway.Start launches the process only on its first call, under a lock, and learns its port
 * from the first "listening on" line of the process output. Every call to Start rewrites the
 * address settings, and Logged filters the gateway's JSON log lines by substrings. MessageTests
 * save estimates through the forms inside Ui.Run, then query the database and the log once the
 * form work has finished.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace ESTIMATE_SOFTWARE.Tests
{
    /// <summary>
    /// The messaging stand-in (stubs/MessageGateway, built by test.sh), started once per run on a
    /// free port with a fresh log folder; Start also points the settings at it for one test.
    /// </summary>
    public static class Gateway
    {
        /// <summary>
        /// gate serialises Start so concurrent tests launch only one process; server, port and Dir
        /// are then shared by every caller, and Dir must be set by Start before Logged can read the
        /// log.
        /// </summary>
        static readonly object gate = new object();
        static Process server;
        static string port;
        public static string Dir;

        public static void Start()
        {
            lock (gate)
            {
                if (server == null)
                {
                    // Each run logs to a new temporary folder, so Logged only sees messages sent
                    // during this run.
                    Dir = Path.Combine(Path.GetTempPath(), "estimate-messages-" + Guid.NewGuid().ToString("N"));
                    string dll = Path.Combine(Env.Root, "stubs", "MessageGateway", "bin", "Release", "net10.0", "MessageGateway.dll");
                    // Standard output is redirected so the listening line can be read from it, and
                    // standard error is redirected as well.
                    server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" \"" + Dir + "\" 0") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                    string line;
                    // Skips output until the line announcing the listening address; a null line
                    // means the process ended without announcing it.
                    while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("listening on ")) { }
                    if (line == null) throw new InvalidOperationException("the message gateway stand-in did not start (test.sh builds stubs/MessageGateway)");
                    port = line.Substring(line.LastIndexOf(':') + 1).Trim();
                    // keep reading its output so that it never blocks on a full pipe (and holds no pipe of the runner's)
                    new System.Threading.Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
                    new System.Threading.Thread(() => server.StandardError.ReadToEnd()) { IsBackground = true }.Start();
                    // Stop is hooked to both unload and process exit so the gateway is killed
                    // however the runner ends.
                    AppDomain.CurrentDomain.DomainUnload += (s, e) => Stop();
                    AppDomain.CurrentDomain.ProcessExit += (s, e) => Stop();
                }
            }
            // These settings are written on every call, outside the lock, so each test that calls
            // Start has the SMS, check, WhatsApp API and web addresses pointing at the same port.
            Env.Setting("smsgateway", "127.0.0.1:" + port);
            Env.Setting("checkurl", "http://127.0.0.1:" + port + "/");
            Env.Setting("waapi", "http://127.0.0.1:" + port + "/api/send");
            Env.Setting("waweb", "http://127.0.0.1:" + port + "/web/");
        }

        static void Stop()
        {
            // Any error while killing or waiting is ignored; the wait of up to 5 seconds gives the
            // process time to end.
            try { if (!server.HasExited) server.Kill(); server.WaitForExit(5000); } catch { }
        }

        /// <summary>The logged messages (one JSON line each) that contain all the given texts.</summary>
        public static List<string> Logged(params string[] texts)
        {
            // The log is read in full on each call, and a missing log, as before any message is
            // sent, gives an empty list. A line must contain every given text, so with no texts
            // every line matches.
            string log = Path.Combine(Dir, "messages.log");
            if (!File.Exists(log)) return new List<string>();
            return File.ReadAllLines(log).Where(l => texts.All(l.Contains)).ToList();
        }
    }

    public class MessageTests
    {
        /// <summary>
        /// Sets the text through the base Control type, so the same helper works for text boxes and
        /// combo boxes.
        /// </summary>
        static void Set(Form form, string name, string text)
        {
            Ui.Get<Control>(form, name).Text = text;
        }

        /// <summary>
        /// Adds one line of 2 x 100 at GST 5 % on PROCESSESTIMATE, fills in the customer and a
        /// Pending status, and returns the messages that Save shows.
        /// </summary>
        static List<string> SaveProcessEstimate(string customer, string mobile)
        {
            var form = Ui.Open<PROCESSESTIMATE>();
            Set(form, "txtDNO", "D1");
            Set(form, "txtBOX", "1");
            Set(form, "txtPCSDOZEN", "2");
            Set(form, "txtRATE", "100");
            Set(form, "cmbGST", "GST 5%");
            Ui.Get<Button>(form, "btnADD").PerformClick();
            Set(form, "txtCUSTNAME", customer);
            Set(form, "txtMOBILENO", mobile);
            Set(form, "cmbESTATUS", "Pending");
            return Ui.Messages(() => Ui.Get<Button>(form, "btnSAVE").PerformClick());
        }

        [Fact]
        public void SavingAPendingEstimateSendsOneSmsWithCustomerAndOrderNo()
        {
            // Start runs before Ui.Run so the settings are in place when the form sends its
            // message.
            Gateway.Start();
            Ui.Run(() =>
            {
                List<string> shown = SaveProcessEstimate("SMS PENDING", "9800000001");
                Assert.Equal(new[] { "BILL SAVED SUCCESSFULLY" }, shown);
            });
            // The bill number is looked up by customer name after the form work ends, so it can be
            // matched in the SMS text.
            string orderno = Db.Scalar("select BillNo from PCSNP_BILLPRINT where CustomerName=@p0", "SMS PENDING").ToString();
            List<string> sms = Gateway.Logged("\"kind\":\"sms\"", "\"receiver\":\"9800000001\"");
            Assert.Single(sms);
            // The log stores each message as JSON, so line breaks appear as the escaped \r\n
            // sequence, which the C# string matches with doubled backslashes.
            Assert.Contains("Dear  SMS PENDING\\r\\nTHANK YOY FOR GIVING ORDER", sms[0]);
            Assert.Contains("ORDER NO. " + orderno + "\\r\\n", sms[0]);
            Assert.Contains("\"route\":\"TA\"", sms[0]);
        }

        [Fact]
        public void WithoutAMobileNumberNoSmsIsSent()
        {
            Gateway.Start();
            Ui.Run(() =>
            {
                List<string> shown = SaveProcessEstimate("SMS NOMOBILE", "");
                Assert.Equal(new[] { "BILL SAVED SUCCESSFULLY" }, shown);
            });
            // The bill is still saved without a mobile number; only the SMS is skipped.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from PCSNP_BILLPRINT where CustomerName=@p0", "SMS NOMOBILE")));
            Assert.Empty(Gateway.Logged("SMS NOMOBILE"));
        }

        [Fact]
        public void EstimateWopSendsThePdfToTheWhatsAppApiAndRemovesIt()
        {
            Gateway.Start();
            // A new folder ending in the directory separator becomes the application's PDF path,
            // so the test can check afterwards that it is empty.
            string folder = Path.Combine(Path.GetTempPath(), "estimate-pdf-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            // These settings turn on WhatsApp sending for estimates through the API message type,
            // with "YOUR ESTIMATE" as the message text.
            Env.Setting("waestimate", "Y");
            Env.Setting("defmsgtype", "Whats App API");
            Env.Setting("path", folder);
            Env.Setting("smsg", "YOUR ESTIMATE");
            Env.Setting("imagepath", "");
            Ui.Run(() =>
            {
                var form = Ui.Open<ESTIMATEWOP>();
                Set(form, "txtPARTICULAR", "WA CHAIR");
                Set(form, "txtDNO", "D7");
                Set(form, "txtBOX", "1");
                Set(form, "txtPCSDOZEN", "3");
                Set(form, "txtPRICE", "200");
                Set(form, "txtDISCPER", "0");
                Set(form, "cmbGST", "GST 12%");
                Ui.Get<Button>(form, "btnADD").PerformClick();
                Set(form, "txtCUSTNAME", "WA CUSTOMER");
                Set(form, "txtMOBILENO", "9800000003");
                List<string> shown = Ui.Messages(() => Ui.Get<Button>(form, "btnSAVE").PerformClick());
                Assert.Equal(new[] { "BILL SAVED SUCCESSFULLY" }, shown);
            });
            // Only the API entry for this mobile number is expected, exactly once.
            List<string> sent = Gateway.Logged("\"kind\":\"api\"", "\"mobile\":\"9800000003\"");
            Assert.Single(sent);
            Assert.Contains("\"message\":\"YOUR ESTIMATE\"", sent[0]);
            Assert.Contains("\"customer\":\"WA CUSTOMER\"", sent[0]);
            // the PDF of the saved estimate, with its line and totals (3 x 200 = 600.00 + 12% = 72.00)
            string saved = sent[0].Substring(sent[0].IndexOf("\"saved\":\"") + 9).Split('"')[0];
            Assert.EndsWith(".pdf", saved);
            // ISO-8859-1 maps each byte to exactly one character, so the PDF's bytes can be
            // searched as text for the header and the printed values.
            string pdf = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(Path.Combine(Gateway.Dir, saved)));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("WA CHAIR", pdf);
            Assert.Contains("600.00", pdf);
            Assert.Contains("72.00", pdf);
            Assert.Contains("672.00", pdf);
            // The application removes its PDF from the configured folder after sending it.
            Assert.Empty(Directory.GetFiles(folder));
        }
    }
}
