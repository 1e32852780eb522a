/*
 * Entity for a product category with a state, an optional position and optional start and end
 * hours, able to nest under a parent category, and linked to products through ProductCategory
 * rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace ElneTro.Data.DAO
{
    public class Category
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int State { get; set; }
        public string Reference { get; set; }
        public int? Position { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public DateTime? HourStart { get; set; }
        public DateTime? HourEnd { get; set; }
        /// <summary>
        /// Null for a top-level category; otherwise the parent's Id, which the ForeignKey attribute
        /// below binds to CategoryParent.
        /// </summary>
        public int? CategoryParentId { get; set; }
        [ForeignKey("CategoryParentId")]
        public virtual Category CategoryParent { get; set; }

        public virtual ICollection<ProductCategory> ProductCategory { get; set; }
    }
}
