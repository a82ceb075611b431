/*
 * Product entity with an integer key and a name, held by suppliers.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace SupplierManagement.Models
{
    public class Product
    {
        public int Id { get; set; }
        public string ProductName { get; set; }
    }
}
