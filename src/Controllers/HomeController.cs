/*
 * Builds the home page model: visit counts per section for the user in the u parameter, sorted
 * highest first, plus every user.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using Fanat.Web.Context;
using Fanat.Web.Models;

namespace Fanat.Web.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            var model = new MenuModel();
            var userId = 0;
            // A missing or non-numeric u leaves userId at 0, so the counts are for UserId 0.
            int.TryParse(Request.Params["u"], out userId);
            model.SelectedId = userId;
            var items = new List<MenuItem>();
            items.Add(new MenuItem("Spain", ContentIds.Spain, GetVisits(userId, ContentIds.Spain)));
            items.Add(new MenuItem("England", ContentIds.England, GetVisits(userId, ContentIds.England)));
            items.Add(new MenuItem("Germany", ContentIds.Germany, GetVisits(userId, ContentIds.Germany)));
            items.Add(new MenuItem("Italy", ContentIds.Italy, GetVisits(userId, ContentIds.Italy)));
            items.Add(new MenuItem("France", ContentIds.France, GetVisits(userId, ContentIds.France)));
            // Rate is the count as a double: 70 Spain and 150 England visits put England first,
            // and ties keep the order added above.
            model.Items.AddRange(items.OrderByDescending(x => x.Rate));
            model.Users.AddRange(GetUsers());
            return View(model);
        }

        private int GetVisits(int userId, string contentId)
        {
            using (var context = new FanatContext())
            {
                return context.Visits.Where(x => x.UserId == userId && x.ContentId == contentId).Count();
            }
        }

        private IEnumerable<User> GetUsers()
        {
            using (var context = new FanatContext())
            {
                // ToList runs the query before the context is disposed; a lazy query returned here
                // would fail when enumerated.
                return context.Users.ToList();
            }
        }
    }
} 
