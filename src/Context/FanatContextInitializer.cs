/*
 * Fills a newly created database with sample data: it adds five users, saves them to get their
 * identity keys, then adds a fixed number of visits per user and content section. Because the base
 * class is CreateDatabaseIfNotExists, Seed runs only when the database is created, not on later
 * starts.
 */
using System.Data.Entity;

namespace Fanat.Web.Context
{
    public class FanatContextInitializer : CreateDatabaseIfNotExists<FanatContext>
    {
        protected override void Seed(FanatContext context)
        {
            var pedro = new User
            {
                Name = "Pedro Duarte"
            };
            var cole = new User
            {
                Name = "Cole Jones"
            };
            var daniel = new User
            {
                Name = "Daniel Weber"
            };
            var antonio = new User
            {
                Name = "Antonio Rossi"
            };
            var lucas = new User
            {
                Name = "Lucas Martin"
            };

            context.Users.Add(pedro);
            context.Users.Add(cole);
            context.Users.Add(daniel);
            context.Users.Add(antonio);
            context.Users.Add(lucas);

            // Saving here assigns the identity Ids; without it every user's Id would still be 0
            // when read below and all visits would get UserId 0.
            context.SaveChanges();

            // Five users, five sections each: the first line alone adds 100+50+20+10+5 = 185
            // visits, and all five lines together add 1402 rows.
            InitVisits(context, userId: pedro.Id, spainVisits: 100, englandVisits: 50, germanVisits: 20, italyVisits: 10, franceVisits: 5);
            InitVisits(context, userId: cole.Id, spainVisits: 70, englandVisits: 150, germanVisits: 55, italyVisits: 30, franceVisits: 18);
            InitVisits(context, userId: daniel.Id, spainVisits: 42, englandVisits: 22, germanVisits: 110, italyVisits: 45, franceVisits: 10);
            InitVisits(context, userId: antonio.Id, spainVisits: 132, englandVisits: 29, germanVisits: 15, italyVisits: 200, franceVisits: 20);
            InitVisits(context, userId: lucas.Id, spainVisits: 69, englandVisits: 65, germanVisits: 50, italyVisits: 15, franceVisits: 70);

            base.Seed(context);
        }

        private static void InitVisits(FanatContext context, int userId, int spainVisits, int englandVisits, int germanVisits, int italyVisits, int franceVisits)
        {
            InitVisits(context, userId, ContentIds.Spain, spainVisits);
            InitVisits(context, userId, ContentIds.England, englandVisits);
            InitVisits(context, userId, ContentIds.Germany, germanVisits);
            InitVisits(context, userId, ContentIds.Italy, italyVisits);
            InitVisits(context, userId, ContentIds.France, franceVisits);
        }

        /// <summary>
        /// Adds count identical rows and saves once per call, so each section costs one
        /// SaveChanges; a count of zero or less adds and saves nothing.
        /// </summary>
        private static void InitVisits(FanatContext context, int userId, string contentId, int count)
        {
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    var visit = new Visit
                    {
                        UserId = userId,
                        ContentId = contentId,
                    };
                    context.Visits.Add(visit);
                }

                context.SaveChanges();
            }
        }
    }
}
