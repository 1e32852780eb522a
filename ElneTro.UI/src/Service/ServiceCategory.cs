/*
 * Maps category rows from the shared data manager to Category view models for lists, search,
 * editing and a nested tree, and writes changes back. Each read method copies a different set of
 * fields, so which properties a model has unset depends on the method that produced it. Writes
 * load the row, copy fields from the model and pass the row to Update or Create. Lookups by id
 * throw CATEGORY_NOT_FOUND when the row is absent. GetTree and LoadCategoryChild together build
 * the hierarchy by recursion, from the top level down.
 */
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.UI.Service
{
    public class ServiceCategory : AService
    {
        #region Public

        public List<Category> Get()
        {
            // Returns active categories only, with just Id and Name filled.
            return _db.Category.GetAllActive().Select(c => new Category { Id = c.Id, Name = c.Name }).ToList();
        }

        public Category Get(int categoryId)
        {
            // A missing id gives a null categoryDAO, reported as CATEGORY_NOT_FOUND.
            Data.DAO.Category categoryDAO = _db.Category.Get(categoryId);

            if (categoryDAO == null)
            {
                throw new Exception("CATEGORY_NOT_FOUND");
            }

            // The parent is fetched a second time only to read its Id, so CategoryParent carries
            // nothing but that Id.
            return new Category { Id = categoryDAO.Id, Name = categoryDAO.Name, State = categoryDAO.State, Position = categoryDAO.Position, Reference = categoryDAO.Reference, CreatedAt = categoryDAO.CreatedAt, UpdatedAt = categoryDAO.UpdatedAt, HourStart = categoryDAO.HourStart, HourEnd = categoryDAO.HourEnd, CategoryParent = categoryDAO.CategoryParentId == null ? null : new Category() { Id = _db.Category.Get((int)categoryDAO.CategoryParentId).Id } };
        }

        public List<Category> GetAll()
        {
            // Position and Reference are left unset here, unlike GetAllBySearch, which fills
            // Position.
            return _db.Category.GetAll().Select(c => new Category
                                                         {
                                                             Id = c.Id,
                                                             Name = c.Name,
                                                             State = c.State,
                                                             CreatedAt = c.CreatedAt,
                                                             UpdatedAt = c.UpdatedAt,
                                                             HourStart = c.HourStart,
                                                             HourEnd = c.HourEnd
                                                         }).ToList();
        }

        public List<Category> GetAllBySearch(string categorySearch)
        {
            // The matching rule belongs to Search; this method only maps its results.
            return _db.Category.Search(categorySearch).Select(c => new Category
                                                         {
                                                             Id = c.Id,
                                                             Name = c.Name,
                                                             State = c.State,
                                                             Position = c.Position,
                                                             CreatedAt = c.CreatedAt,
                                                             UpdatedAt = c.UpdatedAt,
                                                             HourStart = c.HourStart,
                                                             HourEnd = c.HourEnd
                                                         }).ToList();
        }

        public void Delete(int categoryId)
        {
            _db.Category.Delete(categoryId);
        }

        public void Delete(List<int> categoryListId)
        {
            // Makes one Delete call per id, in list order; if one call fails, the loop stops after
            // the earlier ids have already been passed to Delete.
            foreach(var categoryId in categoryListId)
            {
                _db.Category.Delete(categoryId);
            }
        }


        public Category Add(Category model)
        {
            // Unlike ServiceAPI.CategoryAdd, this also stores HourStart and HourEnd.
            Data.DAO.Category categoryDAO = new Data.DAO.Category
            {
                Name = model.Name,
                State = model.State,
                Position = model.Position,
                Reference = model.Reference,
                CreatedAt = DateTime.Now,
                UpdatedAt = DateTime.Now,
                HourStart = model.HourStart,
                HourEnd = model.HourEnd
            };

            if (model.CategoryParent != null)
            {
                categoryDAO.CategoryParentId = model.CategoryParent.Id;
            }

            _db.Category.Create(categoryDAO);

            // model.Id takes whatever Id categoryDAO holds after Create, and the rest of model is
            // returned unchanged.
            model.Id = categoryDAO.Id;

            return model;
        }

        public Category Update(Category model)
        {
            Data.DAO.Category categoryDAO = _db.Category.Get(model.Id);

            if (categoryDAO == null)
            {
                throw new Exception("CATEGORY_NOT_FOUND");
            }

            categoryDAO.Name = model.Name;
            categoryDAO.State = model.State;
            categoryDAO.Position = model.Position;
            // UpdatedAt is refreshed on the row but not copied to the returned model.
            categoryDAO.UpdatedAt = DateTime.Now;
            categoryDAO.Reference = model.Reference;
            categoryDAO.HourStart = model.HourStart;
            categoryDAO.HourEnd = model.HourEnd;

            // A null CategoryParent clears the stored parent, so callers must send the current
            // parent to keep it.
            if(model.CategoryParent != null)
            {
                categoryDAO.CategoryParentId = model.CategoryParent.Id;
            } else
            {
                categoryDAO.CategoryParentId = null;
            }

            _db.Category.Update(categoryDAO);

            return model;
        }

        public int SwitchState(int categoryId)
        {
            Data.DAO.Category categoryDAO = _db.Category.Get(categoryId);

            if (categoryDAO == null)
            {
                throw new Exception("CATEGORY_NOT_FOUND");
            }

            // Toggles between 1 and 0: a state of 1 becomes 0, and any other value, such as 0 or
            // 2, becomes 1.
            categoryDAO.State = (categoryDAO.State == 1) ? 0 : 1;

            _db.Category.Update(categoryDAO);

            // Returns the state exactly as it was passed to Update.
            return categoryDAO.State;
        }

        public void UpdateState(List<int> categoryIdList, int state)
        {
            // Every row returned for the id list gets the same state, with one Update call per
            // row.
            foreach(var categoryDAO in _db.Category.Get(categoryIdList))
            {
                categoryDAO.State = state;

                _db.Category.Update(categoryDAO);
            }
        }

        public List<Category> GetTree()
        {
            // GetTree supplies the top level, and each entry then gets its descendants through
            // LoadCategoryChild.
            List<Category> categoryList = _db.Category.GetTree().Select(c => new Category
                                                                             {
                                                                                Id = c.Id,
                                                                                Name = c.Name,
                                                                                State = c.State,
                                                                             }).ToList();

            foreach(var category in categoryList)
            {
                category.CategoryChildList =  LoadCategoryChild(category);
            }

            return categoryList;
        }

        public List<Category> LoadCategoryChild(Category category)
        {
            // Recurses once per child, so the depth of recursion follows the depth of the tree; it
            // ends only where a category has no children, which assumes the parent links form no
            // cycle.
            List<Category> categoryChildListTmp = _db.Category.GetChild(category.Id).Select(c => new Category
                                                                    {
                                                                        Id = c.Id,
                                                                        Name = c.Name,
                                                                        State = c.State,
                                                                    }).ToList();

            // A category without children gets null rather than an empty list, so every leaf's
            // CategoryChildList is null.
            if(categoryChildListTmp.Count > 0)
            {
                foreach (var c in categoryChildListTmp)
                {
                    c.CategoryChildList = LoadCategoryChild(c);
                }

                return categoryChildListTmp;
            }
            else
            {
                return null;
            }
        }


        #endregion Public
    }
}
