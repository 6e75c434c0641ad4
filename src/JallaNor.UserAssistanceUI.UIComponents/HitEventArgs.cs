/*
 * Carries one full-text search hit that the user selected to HitSelectedEventHandler handlers. The
 * constructor fixes its title, URL, location and rating, and the properties only read them back,
 * so one handler cannot change what later handlers see.
 */
using System;

namespace JallaNor.UserAssistanceUI.UIComponents
{
    public delegate void HitSelectedEventHandler(object sender, HitEventArgs e);

    /// <summary>
    /// A full-text search hit the user selected.
    /// </summary>
    public class HitEventArgs : EventArgs
    {
        private readonly string _title;
        private readonly string _url;
        private readonly string _location;
        private readonly double _rating;

        /// <summary>
        /// Stores each argument as given, nulls included; nothing is checked or trimmed.
        /// </summary>
        public HitEventArgs(string title, string url, string location, double rating)
        {
            _title = title;
            _url = url;
            _location = location;
            _rating = rating;
        }

        public string Title
        {
            get { return _title; }
        }

        public string URL
        {
            get { return _url; }
        }

        public string Location
        {
            get { return _location; }
        }

        public double Rating
        {
            get { return _rating; }
        }
    }
}
