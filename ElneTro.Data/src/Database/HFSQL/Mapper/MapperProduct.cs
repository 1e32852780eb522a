/*
 * Builds DAO.Product objects from dynamically typed row objects, one property at a time. Map reads
 * each column by its lowercase member name, converting ids and state with Convert, flags by
 * comparing with 1, and decimals, optional integers and dates through helpers inherited from
 * AMapper. MapList runs Map over every row in order.
 */
using System;
using System.Collections.Generic;

namespace ElneTro.Data.Database.HFSQL.Mapper
{
    public class MapperProduct: AMapper
    {
        /// <summary>
        /// Member accesses on the dynamic model are bound at runtime, so a misspelled or absent
        /// column fails only when Map runs.
        /// </summary>
        public static DAO.Product Map(dynamic model)
        {
            DAO.Product p = new DAO.Product();

            // Convert.ToInt32 throws OverflowException for ids above 2147483647 and FormatException
            // for non-numeric text.
            p.Id = Convert.ToInt32(model.id);
            p.Name = model.name;
            p.Description = model.description;
            p.Price = MapDecimal(model.price);
            // Convert.ToInt16 throws OverflowException when the state lies outside -32768 to
            // 32767.
            p.State = Convert.ToInt16(model.state);
            p.CategoryDefault = Convert.ToInt32(model.categorydefault);
            // A flag is true only when the column equals 1, so 0, 2 or -1 all give false.
            p.IsMenu = model.ismenu == 1 ? true : false;
            p.Position = MapInt(model.position);
            p.CreatedAt = MapDateTime(model.createdat);
            p.UpdatedAt = MapDateTime(model.updatedat);
            p.Reference = model.reference;
            p.CategoryReference = model.categoryreference;
            p.TaxRate = MapDecimal(model.taxrate);
            p.TakeAwayTaxRate = MapDecimal(model.takeawaytaxrate);
            p.PreparationTime = MapInt(model.preparationtime);
            p.HasReplacement = model.hasreplacement == 1 ? true: false;
            p.HasSuggestion = model.hassuggestion == 1 ? true : false;
            p.Stock = MapInt(model.stock);
            p.StockAlert = MapInt(model.stockalert);
            p.Composition = model.composition == 1 ? true : false;
            p.IsFrozen = model.isfrozen == 1 ? true : false;
            p.FetchLater = model.fetchlater == 1 ? true : false;
            p.TakeAwayPrice = MapDecimal(model.takeawayprice);
            p.Resume = model.resume;
            p.MinExtraQuantity = MapInt(model.minextraquantity);
            p.IsFlagship = model.isflagship == 1 ? true : false;
            p.HourStart = MapDateTime(model.hourstart);
            p.HourEnd = MapDateTime(model.hourend);
            p.IsRestricted = model.isrestricted == 1 ? true : false;
            return p;
        }
        
        public static List<DAO.Product> MapList(List<dynamic> value)
        {
            List<DAO.Product> p = new List<DAO.Product>();
            // Rows are mapped in list order, so result index i matches input index i; an exception
            // on any row stops the loop and no partial list is returned.
            foreach (var item in value)
            {
                DAO.Product o = Map(item);
                p.Add(o);
            }
            return p;
        }

    }
}
