/*
 * Holds, per window size type, a set of named layout Item slots that callers read and assign
 * through public properties, plus two StyleAdapter hooks that reshape category or product lists.
 * Concrete displays derive from the abstract class below and override the hooks. The base keeps no
 * state beyond these properties and adds no behaviour of its own.
 */
using System.Collections.Generic;

namespace ElneTro.UI.View.Display
{
    public abstract class ADisplay : IDisplay
    {
        /// <summary>
        /// Set by whoever builds the display; nothing in this base reads it, so any size-dependent
        /// choice must come from subclasses or callers.
        /// </summary>
        public WindowType SizeType { get; set; }
        public Item Window { get; set; }
        public Item Content { get; set; }
        public Item Cart { get; set; }
        public Item CartHeader { get; set; }
        public Item CartReward { get; set; }
        public Item CartContent { get; set; }
        public Item CartAction { get; set; }
        public Item CartActionButton { get; set; }
        public Item CartTotal { get; set; }
        public Item CartTotalText { get; set; }
        public Item CartTotalAmount { get; set; }
        public Item Header { get; set; }
        public Item HeaderLogo { get; set; }
        public Item HeaderAction { get; set; }
        public Item HeaderActionButton { get; set; }
        public Item Breadcrumb { get; set; }
        public Item PageContainer { get; set; }
        public Item ModalStep { get; set; }
        public Item CategoryPagination { get; set; }
        public Item Category { get; set; }
        public Item ProductPagination { get; set; }
        public Item ProductSuggestion { get; set; }
        public Item ProductContent { get; set; }
        public Item CompositionContent { get; set; }
        public Item CompositionScroll { get; set; }
        public Item CompositionTemplate3Last { get; set; }
        public Item ProductTemplate3Last { get; set; }
        public Item ProductTemplate2 { get; set; }
        public Item ProductTemplate1 { get; set; }
        public Item ImageProduct { get; set; }
        public Item ModalConsumptionChoice { get; set; }
        public Item ModalConsumptionChoiceHomeButton { get; set; }
        public Item ModalConsumptionChoiceButton { get; set; }
        public Item LinkedProductColumn { get; set; }
        public Item PopupReplacementTop { get; set; }
        public Item PopupReplacementBottom { get; set; }
        public Item ModalDeliveryLogo { get; set; }
        public Item CompositionPageContainer { get; set; }
        public Item ProductPageContainer { get; set; }
        public Item Product { get; set; }
        public Item VoucherList { get; set; }

        /// <summary>
        /// The base body is empty, so a display that does not override it leaves the category list
        /// and its layout untouched; noGrid defaults to false when omitted.
        /// </summary>
        public virtual void StyleAdapter(List<ViewModel.Category> items, bool noGrid = false) { }
        /// <summary>
        /// Also a no-op here; callers passing only the list get isFullWidth and noGrid both false,
        /// and overrides decide what those flags change.
        /// </summary>
        public virtual void StyleAdapter(List<ViewModel.Product> items, bool isFullWidth = false, bool noGrid = false) { }
    }
}
