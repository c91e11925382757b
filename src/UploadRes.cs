/*
 * Holds four string fields: orgfile, status, msg and url.
 */
namespace TalreFen
{
    public class UploadRes
    {
        public string orgfile { get; set; }
        public string status { get; set; }
        public string msg { get; set; }
        public string url { get; set; }
    }
}
