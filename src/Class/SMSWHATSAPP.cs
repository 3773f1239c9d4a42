using System.Configuration;
using System.IO;
using System.Net.Http;

namespace ESTIMATE_SOFTWARE.CLASS
{
    /// <summary>
    /// Sends a message with its attachments by WhatsApp through the message API whose address is the
    /// setting "waapi".
    /// </summary>
    public static class SMSWHATSAPP
    {
        /// <summary>
        /// Posts the message text, the PDF and the image (when one is set) for the mobile number as
        /// multipart/form-data. It returns when the API has answered; a failure throws, so the caller's
        /// catch reports it and leaves the PDF on disk.
        /// </summary>
        public static void SendSms(string message, string imagePath, string pdfPath, string mobileNo, string customerName, string fileType, string msgType, string session, string firm)
        {
            using (HttpClient client = new HttpClient())
            using (MultipartFormDataContent form = new MultipartFormDataContent())
            {
                form.Add(new StringContent(mobileNo ?? ""), "mobile");
                form.Add(new StringContent(message ?? ""), "message");
                form.Add(new StringContent(customerName ?? ""), "customer");
                form.Add(new StringContent(fileType ?? ""), "filetype");
                form.Add(new StringContent(msgType ?? ""), "msgtype");
                form.Add(new StringContent(session ?? ""), "session");
                form.Add(new StringContent(firm ?? ""), "firm");
                form.Add(new ByteArrayContent(File.ReadAllBytes(pdfPath)), "file", Path.GetFileName(pdfPath));
                // The image goes only when one is set
                if (!string.IsNullOrEmpty(imagePath))
                {
                    form.Add(new ByteArrayContent(File.ReadAllBytes(imagePath)), "image", Path.GetFileName(imagePath));
                }
                HttpResponseMessage response = client.PostAsync(ConfigurationManager.AppSettings["waapi"], form).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();
            }
        }
    }
}
