namespace ESTIMATE_SOFTWARE.CLASS
{
    // placeholder until the messages issue fills it
    public static class WHATSAPPAUTOMATION
    {
        public static void SendFormEstimateSms(string pdfPath, string mobileNo, string msgType)
        {
        }
    }
}
