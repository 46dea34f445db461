// Stands in for the AjaxControlToolkit, which is not available here: the two controls this site's pages use.
// The key filter only narrows typing in the browser, so it renders nothing; the rating renders its stars as
// postback links and raises Click with the chosen value.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class FilteredTextBoxExtender : Control
    {
        public string TargetControlID { get; set; }
        public string FilterType { get; set; }
        public string ValidChars { get; set; }
        public string InvalidChars { get; set; }
    }

    public class RatingEventArgs : EventArgs
    {
        public RatingEventArgs(string value) { Value = value; }

        public string Value { get; private set; }
    }

    public class Rating : WebControl, IPostBackEventHandler
    {
        public Rating() : base(HtmlTextWriterTag.Span) { }

        public int MaxRating { get { return (int?)ViewState["MaxRating"] ?? 5; } set { ViewState["MaxRating"] = value; } }
        public int CurrentRating { get { return (int?)ViewState["CurrentRating"] ?? 0; } set { ViewState["CurrentRating"] = value; } }
        public bool AutoPostBack { get; set; }
        public string StarCssClass { get; set; }
        public string WaitingStarCssClass { get; set; }
        public string FilledStarCssClass { get; set; }
        public string EmptyStarCssClass { get; set; }

        public event EventHandler<RatingEventArgs> Click;

        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int star = 1; star <= MaxRating; star++)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, star.ToString()));
                writer.AddAttribute(HtmlTextWriterAttribute.Class, StarCssClass + " " + (star <= CurrentRating ? FilledStarCssClass : EmptyStarCssClass));
                writer.AddAttribute(HtmlTextWriterAttribute.Title, star.ToString());
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write(star <= CurrentRating ? "&#9733;" : "&#9734;");
                writer.RenderEndTag();
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            CurrentRating = int.Parse(eventArgument);
            if (Click != null) Click(this, new RatingEventArgs(eventArgument));
        }
    }
}
