using Xamarin.Forms;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// A row of the notification list; an unread message has a highlighted background.
    /// </summary>
    public class NotificationListModel
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string Detail { get; set; }
        public bool Read { get; set; }

        public NotificationListModel(int id, string title, string description, bool read)
        {
            Id = id;
            DisplayName = title;
            Detail = description;
            Read = read;
        }

        public Color ItemBackgroundColor
        {
            get { return Read ? Color.Transparent : (Color)Application.Current.Resources["HeaderBackgroundColor"]; }
        }
    }
}
