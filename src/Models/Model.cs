/*
 * View models for the home page: a list of menu items, each with a display name, section key and
 * rate, plus the user list and the selected user id.
 */
using System.Collections.Generic;
using Fanat.Web.Context;

namespace Fanat.Web.Models
{
    public class MenuModel
    {
        private List<MenuItem> items;
        private List<User> users;
        /// <summary>
        /// Holds the id parsed from the request, 0 when none was given.
        /// </summary>
        private int selectedId;

        /// <summary>
        /// Both lists start empty so callers can AddRange into them without null checks.
        /// </summary>
        public MenuModel()
        {
            Items = new List<MenuItem>();
            Users = new List<User>();
        }

        public List<MenuItem> Items
        {
            get { return items; }
            set { items = value; }
        }

        public List<User> Users
        {
            get { return users; }
            set { users = value; }
        }

        public int SelectedId
        {
            get { return selectedId; }
            set { selectedId = value; }
        }
    }

    public class MenuItem
    {
        private string name;
        private string contentId;
        /// <summary>
        /// Used as the sort key; the controller stores a visit count here.
        /// </summary>
        private double rate;

        public MenuItem()
        {
        }

        public MenuItem(string name, string contentId, double rate = 0)
        {
            Name = name;
            ContentId = contentId;
            Rate = rate;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string ContentId
        {
            get { return contentId; }
            set { contentId = value; }
        }

        public double Rate
        {
            get { return rate; }
            set { rate = value; }
        }
    }
}
