/*
 * A headless browser for end-to-end tests. One HttpClient shares a cookie container and follows
 * redirects, and each response is kept as status, final URL, bytes, UTF-8 text and an AngleSharp
 * document. Get and Submit both go through Send and return the same instance, so a test chains
 * requests on one session. Submit rebuilds a Web Forms postback from the current document. Fields
 * gathers what a browser would post, Name maps short control ids to full names, and the button or
 * the __EVENTTARGET pair picks the server event. Name, Fields, Submit and Text read the last page,
 * so a Get comes first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;

namespace SolmeMex.Tests
{
    /// <summary>Drives the running site like a browser: cookies, redirects, Web Forms postbacks.</summary>
    public sealed class Browser
    {
        /// <summary>
        /// Setting SITE_URL points the tests at another host; without it they target a local site
        /// on port 8080.
        /// </summary>
        public static readonly string Root = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
        readonly HttpClient http;
        /// <summary>
        /// The handler is given this container, so every request of this browser sends and stores
        /// the same cookies. Tests read or change it to act on the session.
        /// </summary>
        public readonly CookieContainer Cookies = new CookieContainer();
        public HttpStatusCode Status;
        public Uri Url;
        public string Html;
        public byte[] Bytes;
        public IDocument Doc;

        public Browser()
        {
            // The handler follows redirects, so one Get or Submit ends at the final page. The
            // five-minute timeout allows slow responses.
            http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true }) { Timeout = TimeSpan.FromMinutes(5) };
        }

        public async Task<Browser> Get(string path)
        {
            return await Send(new HttpRequestMessage(HttpMethod.Get, Absolute(path)));
        }

        /// <summary>
        /// Resolves a path as a browser would. Full http URLs are kept, while rooted paths and the
        /// very first request go against Root, and any other path is relative to the current page.
        /// For example, on /Admins/Modules/Products/ProductList, ProductAddEdit?id=3 becomes
        /// /Admins/Modules/Products/ProductAddEdit?id=3.
        /// </summary>
        Uri Absolute(string path) => path.StartsWith("http") ? new Uri(path) : new Uri(Url == null || path.StartsWith("/") ? new Uri(Root) : Url, path);

        async Task<Browser> Send(HttpRequestMessage request)
        {
            // A non-success status doesn't throw; it is kept in Status, so tests can expect a 404.
            using var response = await http.SendAsync(request);
            Status = response.StatusCode;
            // After redirects, the response's request URI is that of the last request, which is
            // the page the test lands on.
            Url = response.RequestMessage.RequestUri;
            Bytes = await response.Content.ReadAsByteArrayAsync();
            // Html and Doc are rebuilt from UTF-8 for every response, binary ones included. Tests
            // that download files read Bytes instead.
            Html = System.Text.Encoding.UTF8.GetString(Bytes);
            Doc = new HtmlParser().ParseDocument(Html);
            return this;
        }

        /// <summary>The full name of the form field whose name is <paramref name="id"/> or ends with "$" + id.</summary>
        public string Name(string id)
        {
            // Names come first from name attributes and then from __doPostBack targets in the raw
            // HTML, in both the HTML-encoded and the plain quote form. This lets link buttons
            // without a name attribute be posted too.
            var names = Doc.QuerySelectorAll("[name]").Select(e => e.GetAttribute("name"))
                .Concat(Regex.Matches(Html, @"__doPostBack\(&#39;([^&]+)&#39;|__doPostBack\('([^']+)'").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value));
            // The first name that is exact or ends in $id wins; for example DdlBrand resolves to a
            // name such as x$y$DdlBrand. When no name matches, it throws with the URL and the page
            // HTML.
            return names.FirstOrDefault(n => n == id || n.EndsWith("$" + id))
                ?? throw new InvalidOperationException($"no field {id} on {Url}\n{Html}");
        }

        /// <summary>The form's current values, as a browser would post them.</summary>
        public Dictionary<string, string> Fields()
        {
            var fields = new Dictionary<string, string>();
            foreach (var e in Doc.QuerySelectorAll("form input[name], form select[name], form textarea[name]"))
            {
                string name = e.GetAttribute("name"), type = (e.GetAttribute("type") ?? "").ToLower();
                // Buttons are left out because only the clicked one is posted, and Submit adds it.
                // File inputs are added by Submit, and only for multipart posts.
                if (type is "submit" or "button" or "image" or "file" or "reset") continue;
                // Unchecked boxes and radios are not posted at all, and a checked one without a
                // value posts on. With several checked inputs of one name, the last one wins.
                if (type is "checkbox" or "radio") { if (e.HasAttribute("checked")) fields[name] = e.GetAttribute("value") ?? "on"; continue; }
                if (e.LocalName == "select")
                {
                    // A single select with no selected option posts its first option, while a
                    // multiple select with none selected posts nothing. Only the first selected
                    // option of a multiple select is kept.
                    var opt = e.QuerySelector("option[selected]") ?? (e.HasAttribute("multiple") ? null : e.QuerySelector("option"));
                    if (opt != null) fields[name] = opt.GetAttribute("value") ?? opt.TextContent;
                    continue;
                }
                // Textareas post their text content and other inputs their value attribute, with a
                // missing value taken as empty.
                fields[name] = e.LocalName == "textarea" ? e.TextContent : e.GetAttribute("value") ?? "";
            }
            return fields;
        }

        /// <summary>Posts the form back: with a submit button's id, or as a __doPostBack of a link or auto-postback control.</summary>
        public async Task<Browser> Submit(string control, Dictionary<string, string> values = null, string argument = "", params (string id, string fileName, byte[] data)[] files)
        {
            // It starts from the page's own values, so fields the test doesn't name keep what the
            // server rendered, hidden state included.
            var fields = Fields();
            if (values != null)
                foreach (var v in values)
                {
                    string name = Name(v.Key);
                    // A null value removes the field, which is how a test unchecks a box or clears
                    // a list selection.
                    if (v.Value == null) fields.Remove(name); else fields[name] = v.Value;
                }
            // If the resolved name belongs to a submit, image or button element, that element is
            // posted as clicked. Otherwise the __EVENTTARGET and __EVENTARGUMENT pair is set, as
            // the page's __doPostBack would.
            string target = Name(control);
            var button = Doc.QuerySelectorAll("input[type=submit], input[type=image], button").FirstOrDefault(e => e.GetAttribute("name") == target);
            // An image button posts click coordinates under name.x and name.y instead of a value.
            if (button != null && button.GetAttribute("type") == "image") { fields[target + ".x"] = "1"; fields[target + ".y"] = "1"; }
            else if (button != null) fields[target] = button.GetAttribute("value") ?? "";
            else { fields["__EVENTTARGET"] = target; fields["__EVENTARGUMENT"] = argument; }
            var form = Doc.QuerySelector("form");
            // The post goes to the form's action resolved against the current page, or back to the
            // current URL when there is no form.
            var request = new HttpRequestMessage(HttpMethod.Post, Absolute(form?.GetAttribute("action") ?? Url.ToString()));
            // URL encoding is used only when no files are sent and the form doesn't declare
            // multipart. A form switched to multipart by a file control is posted multipart even
            // without files.
            if (files.Length == 0 && form?.GetAttribute("enctype") != "multipart/form-data") request.Content = new FormUrlEncodedContent(fields);
            else
            {
                var multipart = new MultipartFormDataContent();
                foreach (var f in fields) multipart.Add(new StringContent(f.Value), f.Key);
                foreach (var f in files) multipart.Add(new ByteArrayContent(f.data), Name(f.id), f.fileName);
                // A browser posts every file input of a multipart form, an empty part when no file was chosen.
                foreach (var name in Doc.QuerySelectorAll("form input[type=file][name]").Select(e => e.GetAttribute("name")).Where(n => !files.Any(f => Name(f.id) == n)))
                {
                    var empty = new ByteArrayContent(Array.Empty<byte>());
                    // The quotes are written into the values so the part header carries a quoted
                    // name and an empty quoted filename, as a browser sends for an empty file
                    // input.
                    empty.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data") { Name = "\"" + name + "\"", FileName = "\"\"" };
                    multipart.Add(empty);
                }
                request.Content = multipart;
            }
            return await Send(request);
        }

        /// <summary>
        /// Returns null instead of throwing when the selector matches nothing.
        /// </summary>
        public string Text(string selector) => Doc.QuerySelector(selector)?.TextContent.Trim();
    }
}
