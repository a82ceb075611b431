/*
 * Entity Framework context for the SupplierDB connection exposing suppliers; each construction
 * registers SupplierDBInitializer for the database.
 */
using System.Data.Entity;
using System.Web;

namespace SupplierManagement.Models
{
    public class SupplierContext:DbContext
    {
        public SupplierContext():base("SupplierDB")
        {
            Database.SetInitializer<SupplierContext>(new SupplierDBInitializer());
        }
        public DbSet<Supplier> Suppliers { get; set; }
    }
}
