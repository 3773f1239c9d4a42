namespace ESTIMATE_SOFTWARE.CLASS
{
    // placeholder until the messages issue fills it
    public static class SMSWHATSAPP
    {
        public static void SendSms(string message, string imagePath, string pdfPath, string mobileNo, string customerName, string fileType, string msgType, string session, string firm)
        {
        }
    }
}
