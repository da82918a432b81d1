/*
 * Entity Framework context exposing the users table of UserObj records.
 */
using System.Web;
using System.Data.Entity;

namespace eadviva.Models
{
    public class MyDb:DbContext
    {
        public DbSet<UserObj> users { set; get; }
    }
}
