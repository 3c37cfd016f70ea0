// Stand-in for Wuqi.Webdiyer's AspNetPager (a paging control for list pages): renders
// first / previous / numbered / next / last links that post back, and raises PageChanging.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class PageChangingEventArgs : CancelEventArgs
    {
        private readonly int newPageIndex;

        public PageChangingEventArgs(int newPageIndex)
        {
            this.newPageIndex = newPageIndex;
        }

        /// <summary>The 1-based page the user asked for.</summary>
        public int NewPageIndex
        {
            get { return newPageIndex; }
        }
    }

    public delegate void PageChangingEventHandler(object src, PageChangingEventArgs e);

    /// <summary>Where the custom information text goes, if anywhere.</summary>
    public enum ShowCustomInfoSection
    {
        Never,
        Left,
        Right
    }

    /// <summary>
    /// Pager. Page links are anchors with class "pager-link" and attribute data-page="N", whose href
    /// is the __doPostBack call with this control as target and N as argument. The current page is a
    /// span with class "pager-current"; unavailable first/previous/next/last are spans with class
    /// "pager-disabled". The link texts are HTML-encoded; CustomInfoHTML is written as given.
    /// </summary>
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        private static readonly object PageChangingKey = new object();

        public AspNetPager() : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>
        /// This stub raises only PageChanging and then sets CurrentPageIndex itself; the Webdiyer
        /// AspNetPager also raises PageChanged once the index has changed.
        /// </summary>
        public event PageChangingEventHandler PageChanging
        {
            add { Events.AddHandler(PageChangingKey, value); }
            remove { Events.RemoveHandler(PageChangingKey, value); }
        }

        /// <summary>Number of records in the whole list (kept in view state).</summary>
        public int RecordCount
        {
            get { return GetInt("RecordCount", 0); }
            set
            {
                if (value < 0) throw new ArgumentOutOfRangeException("value");
                ViewState["RecordCount"] = value;
            }
        }

        /// <summary>Records per page, 10 unless set.</summary>
        public int PageSize
        {
            get { return GetInt("PageSize", 10); }
            set
            {
                if (value < 1) throw new ArgumentOutOfRangeException("value");
                ViewState["PageSize"] = value;
            }
        }

        /// <summary>The 1-based page shown now (kept in view state).</summary>
        public int CurrentPageIndex
        {
            get { return GetInt("CurrentPageIndex", 1); }
            set { ViewState["CurrentPageIndex"] = value < 1 ? 1 : value; }
        }

        /// <summary>Number of pages the records fill (0 when there are none).</summary>
        public int PageCount
        {
            get { return (RecordCount + PageSize - 1) / PageSize; }
        }

        /// <summary>How many numbered links are shown around the current page, 10 unless set.</summary>
        public int NumericButtonCount
        {
            get { return GetInt("NumericButtonCount", 10); }
            set
            {
                if (value < 1) throw new ArgumentOutOfRangeException("value");
                ViewState["NumericButtonCount"] = value;
            }
        }

        /// <summary>Render the pager even when the records fit on one page.</summary>
        public bool AlwaysShow
        {
            get { object o = ViewState["AlwaysShow"]; return o != null && (bool)o; }
            set { ViewState["AlwaysShow"] = value; }
        }

        public string FirstPageText
        {
            get { return GetString("FirstPageText", "首页"); }
            set { ViewState["FirstPageText"] = value; }
        }

        public string PrevPageText
        {
            get { return GetString("PrevPageText", "上一页"); }
            set { ViewState["PrevPageText"] = value; }
        }

        public string NextPageText
        {
            get { return GetString("NextPageText", "下一页"); }
            set { ViewState["NextPageText"] = value; }
        }

        public string LastPageText
        {
            get { return GetString("LastPageText", "尾页"); }
            set { ViewState["LastPageText"] = value; }
        }

        /// <summary>
        /// Information text (HTML) shown beside the links when ShowCustomInfoSection is Left or Right.
        /// %CurrentPageIndex%, %PageCount%, %RecordCount% and %PageSize% are replaced by their values.
        /// </summary>
        public string CustomInfoHTML
        {
            get { return GetString("CustomInfoHTML", "第%CurrentPageIndex%页/共%PageCount%页 共%RecordCount%条"); }
            set { ViewState["CustomInfoHTML"] = value; }
        }

        public ShowCustomInfoSection ShowCustomInfoSection
        {
            get { object o = ViewState["ShowCustomInfoSection"]; return o == null ? ShowCustomInfoSection.Never : (ShowCustomInfoSection)o; }
            set { ViewState["ShowCustomInfoSection"] = value; }
        }

        protected virtual void OnPageChanging(PageChangingEventArgs e)
        {
            PageChangingEventHandler handler = (PageChangingEventHandler)Events[PageChangingKey];
            if (handler != null) handler(this, e);
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            RaisePostBackEvent(eventArgument);
        }

        protected virtual void RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            int page;
            if (!int.TryParse(eventArgument, NumberStyles.None, CultureInfo.InvariantCulture, out page))
                return;
            int last = Math.Max(PageCount, 1);
            if (page < 1) page = 1;
            if (page > last) page = last;

            PageChangingEventArgs e = new PageChangingEventArgs(page);
            OnPageChanging(e);
            if (!e.Cancel)
                CurrentPageIndex = page;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (PageCount <= 1 && !AlwaysShow)
                return;
            base.Render(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int count = PageCount;
            int last = Math.Max(count, 1);
            int current = Math.Min(Math.Max(CurrentPageIndex, 1), last);

            ShowCustomInfoSection info = ShowCustomInfoSection;
            if (info == ShowCustomInfoSection.Left)
                RenderCustomInfo(writer, current);

            RenderLink(writer, 1, FirstPageText, current > 1);
            RenderLink(writer, current - 1, PrevPageText, current > 1);

            int window = NumericButtonCount;
            int first = Math.Max(1, current - window / 2);
            int end = Math.Min(last, first + window - 1);
            first = Math.Max(1, end - window + 1);
            for (int i = first; i <= end; i++)
            {
                string text = i.ToString(CultureInfo.InvariantCulture);
                if (i == current)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "pager-current");
                    writer.AddAttribute("data-page", text);
                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    writer.Write(text);
                    writer.RenderEndTag();
                    writer.Write(" ");
                }
                else
                {
                    RenderLink(writer, i, text, true);
                }
            }

            RenderLink(writer, current + 1, NextPageText, current < last);
            RenderLink(writer, last, LastPageText, current < last);

            if (info == ShowCustomInfoSection.Right)
                RenderCustomInfo(writer, current);
        }

        private void RenderLink(HtmlTextWriter writer, int page, string text, bool enabled)
        {
            if (enabled && IsEnabled)
            {
                string argument = page.ToString(CultureInfo.InvariantCulture);
                if (Page != null)
                {
                    Page.ClientScript.RegisterForEventValidation(UniqueID, argument);
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, argument));
                }
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "pager-link");
                writer.AddAttribute("data-page", argument);
                writer.RenderBeginTag(HtmlTextWriterTag.A);
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "pager-disabled");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
            }
            writer.WriteEncodedText(text);
            writer.RenderEndTag();
            writer.Write(" ");
        }

        private void RenderCustomInfo(HtmlTextWriter writer, int current)
        {
            string html = CustomInfoHTML
                .Replace("%CurrentPageIndex%", current.ToString(CultureInfo.InvariantCulture))
                .Replace("%PageCount%", PageCount.ToString(CultureInfo.InvariantCulture))
                .Replace("%RecordCount%", RecordCount.ToString(CultureInfo.InvariantCulture))
                .Replace("%PageSize%", PageSize.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "pager-info");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.Write(html);
            writer.RenderEndTag();
            writer.Write(" ");
        }

        private int GetInt(string key, int defaultValue)
        {
            object o = ViewState[key];
            return o == null ? defaultValue : (int)o;
        }

        private string GetString(string key, string defaultValue)
        {
            object o = ViewState[key];
            return o == null ? defaultValue : (string)o;
        }
    }
}
