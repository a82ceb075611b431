/*
 * Recreates the database whenever the model no longer matches it, then seeds two suppliers without
 * products.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.Entity;

namespace SupplierManagement.Models
{
    public class SupplierDBInitializer : DropCreateDatabaseIfModelChanges<SupplierContext>
    {
        protected override void Seed(SupplierContext context)
        {
            // AddedDate is relative to the seeding day, so SupplierA sorts ten days before
            // SupplierB.
            var Suppliers = new List<Supplier>
            {
                new Supplier{Name="SupplierA",AddedDate=DateTime.Today.AddDays(-10)},
                new Supplier{Name="SupplierB",AddedDate=DateTime.Today}
            };
            foreach (var i in Suppliers)
            {
                context.Suppliers.Add(i);
            }
            context.SaveChanges();
            base.Seed(context);
        }

    }
}
