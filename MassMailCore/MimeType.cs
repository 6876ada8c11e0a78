/*
 * Looks up a MIME type for a file name by reading the "Content Type" value under the extension's
 * key in HKEY_CLASSES_ROOT, falling back to application/octet-stream when the key or value is
 * absent.
 */
using Microsoft.Win32;

namespace MassMail.Core
{

    public static class MimeType
    {
        private static string GetType(string Filename)
        {
            string mime = "application/octet-stream";
            string ext = System.IO.Path.GetExtension(Filename).ToLower();
            RegistryKey rk = Registry.ClassesRoot.OpenSubKey(ext);
            
            if (rk != null && rk.GetValue("Content Type") != null)
                mime = rk.GetValue("Content Type").ToString();
            
            return mime;
        }
    }
}
