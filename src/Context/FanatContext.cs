/*
 * Entity Framework code-first model: a context over a Users and a Visits table, each with a
 * database-generated identity key and a 50-character limit on its text column.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fanat.Web.Context
{
    [Table("Users")]
    public class User
    {
        [Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        [MaxLength(50)]
        public string Name { get; set; }
    }

    public class FanatContext : DbContext
    {
        /// <summary>
        /// Uses the connection string or database named FanatConnection.
        /// </summary>
        public FanatContext()
            : base("FanatConnection")
        {
        }
        
        public DbSet<User> Users { get; set; }
        public DbSet<Visit> Visits { get; set; }
    }

    [Table("Visits")]
    public class Visit
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity), Key]
        public int Id { get; set; }

        [MaxLength(50)]
        public string ContentId { get; set; }

        /// <summary>
        /// Plain integer without a navigation property, so the model declares no relationship to
        /// Users.
        /// </summary>
        public int UserId { get; set; }
    }
}
