/*
 * Runs the example site inside an ASP.NET runtime, in an application domain of its own. The first
 * use of Instance builds a "site" folder next to the test binaries: a copy of example/,
 * Office2007Client/ at its root, and the needed assemblies in bin/. It then creates the SiteHost
 * inside that domain. Request is called on the returned proxy, runs one SiteRequest through
 * HttpRuntime and waits for it to end. Fields extracts the hidden inputs of a response so that
 * they can be posted back in a later Request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Text.RegularExpressions;

namespace ValdaRex.Web.UI.Tests
{
    /// <summary>
    /// Runs the example site in-process: a copy of example/ with the library, the stand-in and this
    /// assembly in its bin/, and Office2007Client/ at its root, served by ASP.NET's own runtime.
    /// </summary>
    public class SiteHost : MarshalByRefObject
    {
        /// <summary>
        /// The host and its site folder are built once per test domain and reused by every later
        /// call.
        /// </summary>
        private static SiteHost _instance;

        public static SiteHost Instance
        {
            get
            {
                if (_instance == null)
                {
                    string top = AppDomain.CurrentDomain.BaseDirectory;
                    // This walks up from the binaries' folder until a parent holds "example".
                    // TrimEnd('/') makes GetDirectoryName return the real parent: "/r/bin/Debug/"
                    // becomes "/r/bin".
                    while (!Directory.Exists(Path.Combine(top, "example")))
                    {
                        top = Path.GetDirectoryName(top.TrimEnd('/'));
                    }

                    string site = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site");
                    Copy(Path.Combine(top, "example"), site);
                    Copy(Path.Combine(top, "Office2007Client"), Path.Combine(site, "Office2007Client"));
                    Directory.CreateDirectory(Path.Combine(site, "bin"));
                    foreach (string name in new[] { "ValdaRex.Web.UI.dll", "Telerik.WebControls.dll", "ValdaRex.Web.UI.Tests.dll" })
                    {
                        // Files are overwritten so a second run does not fail on existing copies.
                        // The test assembly must be in bin because SiteHost itself is loaded in
                        // the new domain.
                        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(site, "bin", name), true);
                    }

                    // The host is created in a new domain with virtual root "/" at the site
                    // folder. What comes back is a proxy, which is why SiteHost derives from
                    // MarshalByRefObject.
                    _instance = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", site);
                }

                return _instance;
            }
        }

        /// <summary>
        /// Returning null gives the proxy an unlimited lease, so it is not disconnected between
        /// tests.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Requests the page, as a GET without form fields or as a POST of them, and returns the HTML.
        /// </summary>
        public string Request(string page, IDictionary<string, string> form)
        {
            StringWriter output = new StringWriter();
            SiteRequest request = new SiteRequest(page, form, output);
            HttpRuntime.ProcessRequest(request);
            // Processing may end on another thread. This waits up to 30 seconds for EndOfRequest
            // and then returns whatever output has been written.
            request.Done.WaitOne(30000);
            return output.ToString();
        }

        /// <summary>
        /// Gives the form fields of a page, as a browser would post them back.
        /// </summary>
        public static Dictionary<string, string> Fields(string html)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(html, "<input type=\"hidden\"[^>]*>"))
            {
                string name = Regex.Match(input.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                // The regex expects type="hidden" to be the input tag's first attribute, as the
                // tests' pages render it. Values are HTML-decoded, and a later input with the same
                // name overwrites an earlier one.
                fields[name] = HttpUtility.HtmlDecode(Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value);
            }

            return fields;
        }

        private static void Copy(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // The target path is the destination plus the file's path relative to the source.
                // Directories are created per file, so empty directories are not copied.
                string target = to + file.Substring(from.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        /// <summary>
        /// A worker request that posts its form fields when it has any.
        /// </summary>
        private class SiteRequest : SimpleWorkerRequest
        {
            /// <summary>
            /// A null body means the request is a GET, and a body means a POST.
            /// </summary>
            private byte[] _body;

            public readonly ManualResetEvent Done = new ManualResetEvent(false);

            public SiteRequest(string page, IDictionary<string, string> form, TextWriter output)
                : base(page, string.Empty, output)
            {
                if (form != null)
                {
                    // Each name and value is URL-encoded and the pairs are joined with "&". An
                    // empty but non-null form still makes a POST with an empty body.
                    string body = string.Join("&", form.Select(field => HttpUtility.UrlEncode(field.Key) + "=" + HttpUtility.UrlEncode(field.Value)));
                    this._body = Encoding.UTF8.GetBytes(body);
                }
            }

            public override string GetHttpVerbName()
            {
                return this._body == null ? "GET" : "POST";
            }

            public override string GetKnownRequestHeader(int index)
            {
                // The form content type and length are reported only for a POST, and other headers
                // come from the base request.
                if (this._body != null && index == HeaderContentType)
                {
                    return "application/x-www-form-urlencoded";
                }

                if (this._body != null && index == HeaderContentLength)
                {
                    return this._body.Length.ToString();
                }

                return base.GetKnownRequestHeader(index);
            }

            public override byte[] GetPreloadedEntityBody()
            {
                return this._body;
            }

            public override bool IsEntireEntityBodyIsPreloaded()
            {
                // The whole body is returned at once by GetPreloadedEntityBody, so the runtime has
                // nothing more to read.
                return true;
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                // Signalling after the base call is what lets Request stop waiting.
                this.Done.Set();
            }
        }
    }
}
