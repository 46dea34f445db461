// Stands in for Telerik UI for ASP.NET AJAX, which is not available here: the controls this site's pages
// declare, rendering plain HTML. The AJAX controls only group or hold their content; the editor is a textarea;
// the upload is a file input whose posted files raise FileUploaded.
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>Nothing to render: the pages post back as plain forms.</summary>
    public class RadScriptManager : Control { }

    public class RadAjaxManager : Control { }

    public class RadWindowManager : Control { }

    public class RadAjaxPanel : Panel { }

    public class RadAjaxLoadingPanel : Panel
    {
        protected override void Render(HtmlTextWriter writer) { }
    }

    /// <summary>An HTML editor as a textarea: Content is the posted text.</summary>
    [ParseChildren(true), PersistChildren(false)]
    public class RadEditor : WebControl, IPostBackDataHandler
    {
        public RadEditor() : base(HtmlTextWriterTag.Textarea) { }

        public string Content
        {
            get { return (string)ViewState["Content"] ?? ""; }
            set { ViewState["Content"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Rows, "20");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write(HttpUtility.HtmlEncode(Content));
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null || posted == Content) return false;
            Content = posted;
            return true;
        }

        public void RaisePostDataChangedEvent() { }
    }

    public class UploadedFile
    {
        readonly HttpPostedFile file;

        public UploadedFile(HttpPostedFile file) { this.file = file; }

        public string FileName { get { return System.IO.Path.GetFileName(file.FileName); } }

        public void SaveAs(string fileName) { file.SaveAs(fileName); }
    }

    public class FileUploadedEventArgs : EventArgs
    {
        public FileUploadedEventArgs(UploadedFile file) { File = file; }

        public UploadedFile File { get; private set; }
    }

    /// <summary>A multiple file input: each file posted with the form raises FileUploaded.</summary>
    public class RadAsyncUpload : WebControl
    {
        public RadAsyncUpload() : base(HtmlTextWriterTag.Input) { }

        public event EventHandler<FileUploadedEventArgs> FileUploaded;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page.Form != null) Page.Form.Enctype = "multipart/form-data";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Page.IsPostBack || FileUploaded == null) return;
            var files = Page.Request.Files;
            for (int i = 0; i < files.Count; i++)
                if (files.AllKeys[i] == UniqueID && files[i].ContentLength > 0)
                    FileUploaded(this, new FileUploadedEventArgs(new UploadedFile(files[i])));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute("multiple", "multiple");
            base.AddAttributesToRender(writer);
        }
    }
}
