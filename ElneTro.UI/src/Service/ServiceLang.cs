/*
 * Converts language records between the data layer, reached through the inherited _db, and the
 * Lang view model, copying the same six fields each way. Reads build new view-model objects from
 * the records. Update overwrites an existing record found by Id, and Add creates a record and
 * hands its Id back on the model.
 */
using ElneTro.Data;
using ElneTro.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElneTro.UI.Service
{
    public class ServiceLang : AService
    {
        public List<Lang> Get()
        {
            var locales = _db.Lang.Get();
            // The query returns a fresh list, so changes to these objects do not touch the stored
            // records.
            return locales.Select(l => new Lang
            {
                Id = l.Id,
                ISO = l.ISO,
                EntityType = l.EntityType,
                EntityId = l.EntityId,
                Name = l.Name,
                Value = l.Value
            }).ToList();
        }

        public Lang Get(int langId)
        {
            var lang = _db.Lang.Get(langId);
            return new Lang
            {
                Id = lang.Id,
                ISO = lang.ISO,
                EntityType = lang.EntityType,
                EntityId = lang.EntityId,
                Name = lang.Name,
                Value = lang.Value
            };
        }

        public List<Lang> GetByEntity(int entityType, int entityId, string culture)
        {
            // Filtering by entity type, entity id and culture is left to the data layer.
            var locales = _db.Lang.Get(entityType, entityId, culture);
            return locales.Select(l => new Lang
            {
                Id = l.Id,
                ISO = l.ISO,
                EntityType = l.EntityType,
                EntityId = l.EntityId,
                Name = l.Name,
                Value = l.Value
            }).ToList();
        }

        public Lang Update(Lang model)
        {
            var entity = _db.Lang.Get(model.Id);

            if (entity == null)
            {
                // An unknown Id raises "LANG_NOT_FOUND" before anything is written.
                throw new Exception("LANG_NOT_FOUND");
            }

            // Id is not copied, so the record keeps its key and only the other five fields change.
            entity.ISO = model.ISO;
            entity.EntityType = model.EntityType;
            entity.EntityId = model.EntityId;
            entity.Name = model.Name;
            entity.Value = model.Value;

            _db.Lang.Update(entity);
            // The caller's model is returned as given, not read back from the store.
            return model;
        }

        public Lang Add(Lang model)
        {
            var entity = new Data.DAO.Lang
            {
                ISO = model.ISO,
                EntityType = model.EntityType,
                EntityId = model.EntityId,
                Name = model.Name,
                Value = model.Value
            };
            _db.Lang.Create(entity);

            // The entity's Id after Create is copied onto the model, so the returned model carries
            // the new record's key.
            model.Id = entity.Id;
            return model;
        }
    }
}
