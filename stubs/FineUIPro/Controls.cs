// Stand-in for FineUIPro (an ASP.NET Web Forms UI control library): plain-HTML versions of the
// few controls the pages use (PageManager, Panel, TextBox, NumberBox, Button, RadioButtonList).
// They render ordinary inputs, buttons and radio lists, read the posted values back and raise
// their events through the usual Web Forms postback.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FineUIPro
{
    /// <summary>Required once per page by the original library; here it renders nothing.</summary>
    public class PageManager : WebControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
        }
    }

    /// <summary>A div holding its child controls (written directly inside the tag), with an optional title.</summary>
    [ParseChildren(false)]
    [PersistChildren(true)]
    public class Panel : WebControl
    {
        public Panel() : base(HtmlTextWriterTag.Div)
        {
        }

        public string Title
        {
            get { return (string)ViewState["Title"] ?? ""; }
            set { ViewState["Title"] = value; }
        }

        /// <summary>Whether the title is shown (true unless set).</summary>
        public bool ShowHeader
        {
            get { object o = ViewState["ShowHeader"]; return o == null || (bool)o; }
            set { ViewState["ShowHeader"] = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (ShowHeader && Title.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "panel-title");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.WriteEncodedText(Title);
                writer.RenderEndTag();
            }
            base.RenderContents(writer);
        }
    }

    /// <summary>
    /// A text input. With PostBackOnEnter, pressing Enter in it posts the page back with
    /// "{ID}_ENTER" as __EVENTARGUMENT (instead of submitting through the form's first button).
    /// </summary>
    public class TextBox : WebControl, IPostBackDataHandler
    {
        public TextBox() : base(HtmlTextWriterTag.Input)
        {
        }

        public string Text
        {
            get { return (string)ViewState["Text"] ?? ""; }
            set { ViewState["Text"] = value; }
        }

        /// <summary>Text of a label rendered just before the input.</summary>
        public string Label
        {
            get { return (string)ViewState["Label"] ?? ""; }
            set { ViewState["Label"] = value; }
        }

        /// <summary>Placeholder shown while the input is empty.</summary>
        public string EmptyText
        {
            get { return (string)ViewState["EmptyText"] ?? ""; }
            set { ViewState["EmptyText"] = value; }
        }

        public bool PostBackOnEnter
        {
            get { object o = ViewState["PostBackOnEnter"]; return o != null && (bool)o; }
            set { ViewState["PostBackOnEnter"] = value; }
        }

        protected virtual string InputType
        {
            get { return "text"; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (Label.Length > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.For, ClientID);
                writer.RenderBeginTag(HtmlTextWriterTag.Label);
                writer.WriteEncodedText(Label);
                writer.RenderEndTag();
            }
            base.Render(writer);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, InputType);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text, true);
            if (EmptyText.Length > 0)
                writer.AddAttribute("placeholder", EmptyText, true);
            if (PostBackOnEnter && Page != null && IsEnabled)
            {
                string postBack = Page.ClientScript.GetPostBackEventReference(this, ID + "_ENTER");
                writer.AddAttribute("onkeydown", "if(event.keyCode===13){" + postBack + ";return false;}", true);
            }
            AddInputAttributes(writer);
            base.AddAttributesToRender(writer);
        }

        /// <summary>Extra attributes of the input for derived boxes.</summary>
        protected virtual void AddInputAttributes(HtmlTextWriter writer)
        {
        }

        /// <summary>The text to keep for a posted value.</summary>
        protected virtual string AcceptPostedValue(string posted)
        {
            return posted;
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[postDataKey];
            if (posted == null)
                return false;
            string old = Text;
            Text = AcceptPostedValue(posted);
            return !string.Equals(old, Text, StringComparison.Ordinal);
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }
    }

    /// <summary>
    /// A number input. A posted value that is not a number (invariant culture, '.' as the decimal
    /// point), or breaks NoDecimal / NoNegative, leaves Text empty, as a browser does for bad input.
    /// </summary>
    public class NumberBox : TextBox
    {
        /// <summary>Only whole numbers.</summary>
        public bool NoDecimal
        {
            get { object o = ViewState["NoDecimal"]; return o != null && (bool)o; }
            set { ViewState["NoDecimal"] = value; }
        }

        /// <summary>No numbers below zero.</summary>
        public bool NoNegative
        {
            get { object o = ViewState["NoNegative"]; return o != null && (bool)o; }
            set { ViewState["NoNegative"] = value; }
        }

        protected override string InputType
        {
            get { return "number"; }
        }

        protected override void AddInputAttributes(HtmlTextWriter writer)
        {
            writer.AddAttribute("step", NoDecimal ? "1" : "any");
            if (NoNegative)
                writer.AddAttribute("min", "0");
        }

        protected override string AcceptPostedValue(string posted)
        {
            string text = posted.Trim();
            decimal value;
            const NumberStyles styles = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            if (!decimal.TryParse(text, styles, CultureInfo.InvariantCulture, out value))
                return "";
            if (NoDecimal && value != decimal.Truncate(value))
                return "";
            if (NoNegative && value < 0)
                return "";
            return text;
        }
    }

    /// <summary>A submit button: posting its name back raises Click.</summary>
    public class Button : WebControl, IPostBackEventHandler
    {
        private static readonly object ClickKey = new object();

        public Button() : base(HtmlTextWriterTag.Input)
        {
        }

        public event EventHandler Click
        {
            add { Events.AddHandler(ClickKey, value); }
            remove { Events.RemoveHandler(ClickKey, value); }
        }

        public string Text
        {
            get { return (string)ViewState["Text"] ?? ""; }
            set { ViewState["Text"] = value; }
        }

        /// <summary>Script run in the browser before the button submits (return false to stop it).</summary>
        public string OnClientClick
        {
            get { return (string)ViewState["OnClientClick"] ?? ""; }
            set { ViewState["OnClientClick"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "submit");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text, true);
            if (OnClientClick.Length > 0)
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, OnClientClick, true);
            base.AddAttributesToRender(writer);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (Page != null)
                Page.ClientScript.RegisterForEventValidation(UniqueID);
            base.Render(writer);
        }

        protected virtual void OnClick(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[ClickKey];
            if (handler != null) handler(this, e);
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            OnClick(EventArgs.Empty);
        }
    }

    /// <summary>One choice of a RadioButtonList.</summary>
    public class RadioItem
    {
        public RadioItem(string text, string value)
        {
            Text = text ?? "";
            Value = value ?? "";
        }

        public string Text { get; set; }

        public string Value { get; set; }

        public bool Selected { get; set; }
    }

    public class RadioItemCollection : Collection<RadioItem>
    {
        public RadioItem Add(string text, string value)
        {
            RadioItem item = new RadioItem(text, value);
            Add(item);
            return item;
        }
    }

    /// <summary>
    /// Radio buttons sharing the control's name, one per line. The items (added in code) and the
    /// choice are kept in view state; the posted value selects the item with that Value.
    /// </summary>
    public class RadioButtonList : WebControl, IPostBackDataHandler
    {
        private readonly RadioItemCollection items = new RadioItemCollection();

        public RadioButtonList() : base(HtmlTextWriterTag.Div)
        {
        }

        public RadioItemCollection Items
        {
            get { return items; }
        }

        /// <summary>The chosen item, or null.</summary>
        public RadioItem SelectedItem
        {
            get
            {
                foreach (RadioItem item in items)
                    if (item.Selected) return item;
                return null;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // so that LoadPostData also runs when no radio is checked (nothing posted under our name)
            if (Page != null)
                Page.RegisterRequiresPostBack(this);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 0; i < items.Count; i++)
            {
                RadioItem item = items[i];
                string id = ClientID + "_" + i.ToString(CultureInfo.InvariantCulture);

                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.AddAttribute(HtmlTextWriterAttribute.Type, "radio");
                writer.AddAttribute(HtmlTextWriterAttribute.Id, id);
                writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
                writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value, true);
                if (item.Selected)
                    writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
                if (!IsEnabled)
                    writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                writer.RenderBeginTag(HtmlTextWriterTag.Input);
                writer.RenderEndTag();
                writer.AddAttribute(HtmlTextWriterAttribute.For, id);
                writer.RenderBeginTag(HtmlTextWriterTag.Label);
                writer.WriteEncodedText(item.Text);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
        }

        protected override object SaveViewState()
        {
            string[] texts = new string[items.Count];
            string[] values = new string[items.Count];
            int selected = -1;
            for (int i = 0; i < items.Count; i++)
            {
                texts[i] = items[i].Text;
                values[i] = items[i].Value;
                if (selected < 0 && items[i].Selected) selected = i;
            }
            return new object[] { base.SaveViewState(), texts, values, selected };
        }

        protected override void LoadViewState(object savedState)
        {
            object[] state = savedState as object[];
            if (state == null || state.Length != 4)
            {
                base.LoadViewState(savedState);
                return;
            }
            base.LoadViewState(state[0]);
            string[] texts = (string[])state[1];
            string[] values = (string[])state[2];
            int selected = (int)state[3];
            items.Clear();
            for (int i = 0; i < texts.Length; i++)
                items.Add(texts[i], values[i]).Selected = i == selected;
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (!IsEnabled)
                return false;
            string posted = postCollection[postDataKey];
            RadioItem before = SelectedItem;
            RadioItem chosen = null;
            foreach (RadioItem item in items)
            {
                if (chosen == null && posted != null && item.Value == posted)
                    chosen = item;
                item.Selected = false;
            }
            if (chosen != null)
                chosen.Selected = true;
            return !ReferenceEquals(before, chosen);
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }
    }
}
