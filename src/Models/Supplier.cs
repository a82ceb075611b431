/*
 * Supplier entity: Id is the key, AddedDate drives list sorting, and Products holds related
 * products when they are loaded.
 */
using SupplierManagement.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace SupplierManagement.Models
{
    public class Supplier
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime AddedDate { get; set; }
        public ICollection<Product> Products { get; set; }
    }
}
