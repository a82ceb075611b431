/*
 * Serves supplier data over HTTP GET: a full list optionally sorted by added date, one supplier by
 * key, and pages ordered by Id. One context per controller instance serves every action and is
 * released on dispose.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using SupplierManagement.Models;

namespace SupplierManagement.Controllers
{
    public class SupplierController : ApiController
    {
        /// <summary>
        /// Owned by this controller instance and disposed in Dispose.
        /// </summary>
        private SupplierContext db = new SupplierContext();


        [HttpGet]
        [Route("api/Suppliers/{sort=}")]
        public IHttpActionResult Suppliers(string sort)
        {
            IQueryable<Supplier> suppliers;
            // Only an exact lowercase "desc" or "asc" sorts by AddedDate; any other value,
            // including an empty segment, leaves the database order.
            switch (sort)
            {
                case ("desc"):
                    // Include eager-loads each supplier's Products so they appear in the response.
                    suppliers = db.Suppliers.Include("Products")
                    .OrderByDescending(i => i.AddedDate);
                    break;
                case ("asc"):
                    suppliers = db.Suppliers.Include("Products")
                    .OrderBy(i => i.AddedDate);
                    break;
                default:
                    suppliers = db.Suppliers.Include("Products");
                    break;
            }
            return Ok(suppliers);
        }
        [HttpGet]
        [Route("api/Supplier/{id=}")]
        public Supplier Supplier(int id)
        {
            // Find returns null when no row has this key.
            Supplier supplier = db.Suppliers.Find(id);
            return supplier;
        }
        [HttpGet]
        [Route("api/Suppliers/PagingSuppliers/{pageNum=}/{pageSize=}")]
        public IHttpActionResult PagingSuppliers(int pageNum, int pageSize)
        {
            // Entity Framework needs an ordering before Skip; Id gives pages a stable order.
            IOrderedQueryable<Supplier> suppliers = db.Suppliers.OrderBy(i => i.Id);
            // Pages start at 1: pageNum 3, pageSize 10 skips 20 and takes 10; pageNum 0 or less gives
            // the first page.
            return Ok(suppliers.Skip(Math.Max(pageNum - 1, 0) * pageSize).Take(pageSize));
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
