/*
 * Reads and edits customization options and their values through the shared data manager. Get maps
 * each option and its values to view models, with every selection flag cleared. AddCustomValue
 * inserts or updates a value matched by name within one option. DeleteCustomValue removes a value
 * and saves the option with a value list that leaves it out.
 */
using Newtonsoft.Json;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.UI.Service
{
    public class ServiceCustom : AService
    {
        public List<Custom> Get()
        {

            // IsSelected and each value's Selected start false, and a null CustomValueList becomes
            // an empty list, so callers can iterate without a null check.
            return _db.Custom.Get().Select(c => new Custom
                                                    {
                                                        Id = c.Id,
                                                        Name = c.Name,
                                                        IsSelected = false,
                                                        IsRequired = c.Required,
                                                        Type = c.Type,
                                                        CustomValueList = (c.CustomValueList == null) ? new List<CustomValue>() : c.CustomValueList.Select(cv => new CustomValue
                                                                                                                                                {
                                                                                                                                                    Id = cv.Id,
                                                                                                                                                    Name = cv.Name,
                                                                                                                                                    Selected = false,
                                                                                                                                                    CustomId = cv.CustomId,
                                                                                                                                                    PriceExtra = cv.PriceExtra
                                                                                                                                                }).ToList()
                                                    }).ToList();
        }

        public Custom Add(Custom model)
        {
            var customDAO = new Data.DAO.Custom()
            {
                Name = model.Name,
                Required = model.IsRequired,
                Type = model.Type
            };

            _db.Custom.Create(customDAO);

            // model.Id takes whatever Id customDAO holds after Create.
            model.Id = customDAO.Id;

            return model;
        }

        public void Delete(int customId)
        {
            _db.Custom.Delete(customId);
        }

        public void Update(Custom model)
        {
            var customDAO = _db.Custom.Get(model.Id);

            if (customDAO == null)
            {
                throw new Exception("CUSTOM_NOT_FOUND");
            }

            // Only the name changes; Required and Type keep their stored values.
            customDAO.Name = model.Name;

            _db.Custom.Update(customDAO);
        }

        public void AddCustomValue(int customId, string customValueName, string customValueDesc, decimal? priceExtra = null)
        {
            // Values are matched by exact Name within customId; if two values share a name, the
            // first one found is updated.
            var customValue = _db.CustomValue.GetByCustomId(customId).Where(cv => cv.Name == customValueName).FirstOrDefault();
            if (customValue == null)
            {
                // On insert, a null priceExtra is stored as null.
                customValue = new Data.DAO.CustomValue()
                {
                    Name = customValueName,
                    CustomId = customId,
                    Description = customValueDesc,
                    PriceExtra = priceExtra
                };
                _db.CustomValue.Create(customValue);
            }
            else
            {
                customValue.Name = customValueName;
                customValue.Description = customValueDesc;
                // On update, a null priceExtra keeps the existing price, so passing null cannot
                // clear it.
                if (priceExtra != null)
                {
                    customValue.PriceExtra = priceExtra;
                }

                _db.CustomValue.Update(customValue);
            }
        }

        public void DeleteCustomValue(int customId, int customValueId)
        {
            var customValueDAO = _db.CustomValue.Get(customValueId);

            // Collects the option's other values first, dropping only the one whose Id equals
            // customValueId.
            List<Data.DAO.CustomValue> customValueListTmp = new List<Data.DAO.CustomValue>();
            // Assumes customId exists and its CustomValueList is non-null, since both are read
            // without a check.
            var customDAO = _db.Custom.Get(customId);
            foreach (var customValueTmp in customDAO.CustomValueList)
            {
                if (customValueTmp.Id != customValueId)
                {
                    customValueListTmp.Add(customValueTmp);
                }
            }

            // The value is deleted by its own id, whether or not it is listed under customId.
            _db.CustomValue.Delete(customValueDAO.Id);

            // The option is saved with the filtered list, so its CustomValueList no longer names
            // the deleted value.
            customDAO.CustomValueList = customValueListTmp;

            _db.Custom.Update(customDAO);
        }
    }
}
