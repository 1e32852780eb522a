/*
 * Reads and writes products and categories by reference or id through short-lived DatabaseEntities
 * contexts, and checks that a database and shared folders exist. The product setters and
 * CategoryUpdateState look up a row by Reference, change one column and save; they do nothing when
 * no row matches. CategoryAdd and CategoryUpdate copy a Category view model onto a DAO row and
 * hand the model back. The check methods touch no entity and can be called in any order.
 */
using Newtonsoft.Json;
using ElneTro.Data.Configuration;
using ElneTro.UI.ViewModel;
using System;
using System.Data.Entity;
using System.Linq;

namespace ElneTro.UI.Service
{
    /// <summary>
    /// Each method opens its own database context and disposes it on return, so no tracked entity is
    /// shared between calls.
    /// </summary>
    public class ServiceAPI
    {
        #region Product
        public bool ProductExists(string reference)
        {
            using DatabaseEntities db = new DatabaseEntities();
            // Only the first row with this Reference is looked at, so the result is true when any
            // row matches.
            var productDAO = db.Product.Where(p => p.Reference == reference).FirstOrDefault();
            if(productDAO != null)
            {
                return true;
            }

            return false;
        }
        
        public void ProductUpdateState(string reference, int state)
        {
            using DatabaseEntities db = new DatabaseEntities();
            // An unknown reference makes this setter, like the other single-column setters, return
            // without an error and without saving.
            var productDAO = db.Product.Where(p => p.Reference == reference).FirstOrDefault();
            if (productDAO != null)
            {
                productDAO.State = state;
               
               db.SaveChanges();
            }
        }

        public void ProductUpdatePrice(string reference, decimal price)
        {
            using DatabaseEntities db = new DatabaseEntities();
            var productDAO = db.Product.Where(p => p.Reference == reference).FirstOrDefault();
            if (productDAO != null)
            {
                productDAO.Price = price;

                db.SaveChanges();
            }
        }

        public void ProductUpdateStock(string reference, int stock)
        {
            using DatabaseEntities db = new DatabaseEntities();
            var productDAO = db.Product.Where(p => p.Reference == reference).FirstOrDefault();
            if (productDAO != null)
            {
                productDAO.Stock = stock;

                db.SaveChanges();
            }
        }
        #endregion Product

        #region Category
        public bool CategoryExists(string reference)
        {
            using DatabaseEntities db = new DatabaseEntities();
            var categoryDAO = db.Category.Where(c => c.Reference == reference).FirstOrDefault();
            if (categoryDAO != null)
            {
                return true;
            }

            return false;
        }

        public Category CategoryAdd(Category model)
        {
            using DatabaseEntities db = new DatabaseEntities();

            // Both timestamps come from the local clock at the moment of the call.
            var categoryDAO = new Data.DAO.Category()
            {
                Name = model.Name,
                State = model.State,
                Position = model.Position,
                Reference = model.Reference,
                CreatedAt = DateTime.Now,
                UpdatedAt = DateTime.Now,
            };

            // Only the parent's Id is read, and a null parent leaves CategoryParentId unset.
            if(model.CategoryParent != null)
            {
                categoryDAO.CategoryParentId = model.CategoryParent.Id;
            }


            db.Category.Add(categoryDAO);

            db.SaveChanges();

            // The Id is read after SaveChanges, once the insert has given categoryDAO its key; the
            // rest of model is returned as passed in.
            model.Id = categoryDAO.Id;

            return model;
        }

        public Category CategoryUpdate(Category model)
        {
            using DatabaseEntities db = new DatabaseEntities();

            Data.DAO.Category categoryDAO = db.Category.Where(c => c.Id == model.Id).FirstOrDefault();

            if (categoryDAO == null)
            {
                throw new Exception("CATEGORY_NOT_FOUND");
            }

            categoryDAO.Name = model.Name;
            categoryDAO.State = model.State;
            categoryDAO.Position = model.Position;
            categoryDAO.UpdatedAt = DateTime.Now;
            categoryDAO.Reference = model.Reference;

            // A null CategoryParent keeps the stored parent, because this method never clears
            // CategoryParentId; HourStart and HourEnd are not touched here.
            if (model.CategoryParent != null)
            {
                categoryDAO.CategoryParentId = model.CategoryParent.Id;
            }

            db.SaveChanges();

            // UpdatedAt is set on the row only, so the returned model still carries the caller's
            // values.
            return model;
        }

        public void CategoryUpdateState(string reference, int state)
        {
            using DatabaseEntities db = new DatabaseEntities();

            Data.DAO.Category categoryDAO = db.Category.Where(c => c.Reference == reference).FirstOrDefault();
            if(categoryDAO != null)
            {
                categoryDAO.State = state;

                db.SaveChanges();
            }
        }
        #endregion Category

        public bool CheckDatabase(string connectionString)
        {
            // A plain DbContext with no entity sets is enough to ask whether the database named by
            // the connection string exists.
            using var db = new DbContext(connectionString);

            if (db.Database.Exists())
            {
                return true;
            }
            
            return false;
        }

        public bool CheckSharedFolder(string sharedRootFolder)
        {
            return System.IO.Directory.Exists(sharedRootFolder);
        }

        public bool CheckImgFolder(string sharedRootFolder)
        {
            // The img subfolder is found by appending to the root, so a root R is checked as
            // R\img\.
            return System.IO.Directory.Exists(sharedRootFolder + @"\img\");
        }
    }
}
