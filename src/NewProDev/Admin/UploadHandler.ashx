<%@ WebHandler Language="C#" Class="NewProDev.Admin.UploadHandler" %>
using System;
using System.IO;
using System.Web;

namespace NewProDev.Admin
{
    /// <summary>Saves one posted image into Admin/uploads/ and answers {"state": UploadState, "url": its address}.</summary>
    public class UploadHandler : IHttpHandler
    {
        private static readonly string[] Images = { ".png", ".jpg", ".jpeg", ".gif", ".bmp" };

        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            UploadState state;
            string url = "";
            HttpPostedFile file = context.Request.Files.Count > 0 ? context.Request.Files[0] : null;
            string ext = file == null ? "" : Path.GetExtension(file.FileName).ToLowerInvariant();
            if (file == null || file.ContentLength == 0) state = UploadState.Unknown;
            else if (Array.IndexOf(Images, ext) < 0) state = UploadState.TypeNotAllow;
            else
            {
                try
                {
                    string dir = context.Server.MapPath("~/Admin/uploads/");
                    Directory.CreateDirectory(dir);
                    string name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + Guid.NewGuid().ToString("N").Substring(0, 6) + ext;
                    file.SaveAs(Path.Combine(dir, name));
                    url = VirtualPathUtility.ToAbsolute("~/Admin/uploads/" + name);
                    state = UploadState.Success;
                }
                catch (IOException) { state = UploadState.FileAccessError; }
                catch (UnauthorizedAccessException) { state = UploadState.FileAccessError; }
            }
            context.Response.ContentType = "application/json";
            context.Response.Write("{\"state\":\"" + state + "\",\"url\":\"" + url + "\"}");
        }
    }
}
