using System;
using System.Configuration;
using System.IO;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;

namespace ESTIMATE_SOFTWARE.CLASS
{
    /// <summary>
    /// Sends a file by WhatsApp Web (the setting "waweb") in a headless Chromium driven by Selenium.
    /// </summary>
    public static class WHATSAPPAUTOMATION
    {
        /// <summary>
        /// Opens the chat for the mobile number, attaches the PDF and sends it. It returns only when
        /// the chat shows the message as sent, because the caller deletes the PDF next; a failure
        /// throws, so the caller's catch reports it and leaves the PDF on disk.
        /// </summary>
        public static void SendFormEstimateSms(string pdfPath, string mobileNo, string msgType)
        {
            // A new empty profile for each send
            string profile = Path.Combine(Path.GetTempPath(), "waprofile-" + Guid.NewGuid().ToString("N"));
            ChromeOptions options = new ChromeOptions();
            options.BinaryLocation = "/usr/bin/chromium";
            options.AddArguments("--headless", "--no-sandbox", "--disable-gpu", "--disable-background-networking", "--disable-component-update", "--disable-sync", "--no-first-run", "--user-data-dir=" + profile);
            ChromeDriverService service = ChromeDriverService.CreateDefaultService("/usr/bin", "chromedriver");
            service.HideCommandPromptWindow = true;
            IWebDriver driver = new ChromeDriver(service, options);
            try
            {
                driver.Navigate().GoToUrl(ConfigurationManager.AppSettings["waweb"] + "send?phone=" + Uri.EscapeDataString(mobileNo));
                WebDriverWait wait = new WebDriverWait(driver, TimeSpan.FromSeconds(60));
                // ATTACH THE PDF, SEND, AND WAIT FOR THE SENT TICK
                wait.Until(d => d.FindElement(By.CssSelector("input[type='file']"))).SendKeys(Path.GetFullPath(pdfPath));
                wait.Until(d => d.FindElement(By.CssSelector("span[data-icon='send']"))).Click();
                wait.Until(d => d.FindElement(By.CssSelector("span[data-icon='msg-check']")));
            }
            finally
            {
                driver.Quit();
                try { Directory.Delete(profile, true); } catch { }
            }
        }
    }
}
