// Stand-ins for Telerik's input controls: RadDatePicker (a date input whose SelectedDate posts back),
// RadComboBox (ASP.NET's DropDownList; Text is the chosen item's text) and RadTextBox (ASP.NET's TextBox).
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    public class RadDatePicker : WebControl, IPostBackDataHandler
    {
        public RadDatePicker()
        {
            MinDate = new DateTime(1980, 1, 1);
            MaxDate = new DateTime(2099, 12, 31);
        }

        public DateTime? SelectedDate
        {
            get { return (DateTime?)ViewState["SelectedDate"]; }
            set { ViewState["SelectedDate"] = value; }
        }

        /// <summary>The date as an object: a DateTime, a date string, or null / "" for none.</summary>
        public object DbSelectedDate
        {
            get { return SelectedDate; }
            set { SelectedDate = value == null || value is DBNull || Convert.ToString(value) == "" ? (DateTime?)null : Convert.ToDateTime(value); }
        }

        public DateTime MinDate { get; set; }
        public DateTime MaxDate { get; set; }

        public void Clear()
        {
            SelectedDate = null;
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            DateTime date;
            SelectedDate = DateTime.TryParseExact(postCollection[postDataKey], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? date : (DateTime?)null;
            // Never reports a change, so no change event follows a posted date, whereas Telerik's
            // picker raises SelectedDateChanged.
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<input type=\"date\" name=\"" + UniqueID + "\" id=\"" + ClientID + "\" value=\""
                + (SelectedDate.HasValue ? SelectedDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : "")
                + "\" min=\"" + MinDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "\" max=\"" + MaxDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "\"" + (Enabled ? "" : " disabled=\"disabled\"") + " />");
        }
    }

    public class RadComboBox : DropDownList
    {
        /// <summary>
        /// Only the getter is replaced, so setting Text still runs DropDownList's setter, which
        /// selects an item by value; in Telerik's combo box, Text is the text in its input.
        /// </summary>
        public override string Text
        {
            get { return SelectedItem == null ? "" : SelectedItem.Text; }
        }
    }

    public class RadComboBoxItem
    {
        public string Text { get; set; }
        public string Value { get; set; }

        public static implicit operator ListItem(RadComboBoxItem item)
        {
            return new ListItem(item.Text, item.Value);
        }
    }

    public class RadTextBox : TextBox
    {
    }
}
