namespace ElneTro.UI.View.Display
{
    #region using

    using ElneTro.UI.ViewModel;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// Interface IDisplay
    /// </summary>
    public interface IDisplay
    {
        /// <summary>
        /// Gets or Sets SizeType
        /// </summary>
        WindowType SizeType { get; set; }

        /// <summary>
        /// Gets or Sets Window
        /// </summary>
        Item Window { get; set; }

        /// <summary>
        /// Gets or Sets Content
        /// </summary>
        Item Content { get; set; }

        /// <summary>
        /// Gets or Sets Cart
        /// </summary>
        Item Cart { get; set; }

        /// <summary>
        /// Gets or Sets CartHeader
        /// </summary>
        Item CartHeader { get; set; }

        /// <summary>
        /// Gets or Sets CartReward
        /// </summary>
        Item CartReward { get; set; }

        /// <summary>
        /// Gets or Sets CartContent
        /// </summary>
        Item CartContent { get; set; }

        /// <summary>
        /// Gets or Sets CartAction
        /// </summary>
        Item CartAction { get; set; }

        /// <summary>
        /// Gets or Sets CartActionButton
        /// </summary>
        Item CartActionButton { get; set; }

        /// <summary>
        /// Gets or Sets CartTotal 
        /// </summary>
        Item CartTotal { get; set; }

        /// <summary>
        /// Gets or Sets CartTotalText
        /// </summary>
        Item CartTotalText { get; set; }

        /// <summary>
        /// Gets or Sets CartTotalAmount
        /// </summary>
        Item CartTotalAmount { get; set; }

        /// <summary>
        /// Gets or Sets Header
        /// </summary>
        Item Header { get; set; }

        /// <summary>
        /// Gets or Sets HeaderLogo
        /// </summary>
        Item HeaderLogo { get; set; }

        /// <summary>
        /// Gets or Sets HeaderAction
        /// </summary>
        Item HeaderAction { get; set; }

        /// <summary>
        /// Gets or Sets HeaderActionButton
        /// </summary>
        Item HeaderActionButton { get; set; }

        /// <summary>
        /// Gets or Sets Breadcrumb
        /// </summary>
        Item Breadcrumb { get; set; }

        /// <summary>
        /// Gets or Sets PageContainer
        /// </summary>
        Item PageContainer { get; set; }

        /// <summary>
        /// Gets or Sets ModalStep
        /// </summary>
        Item ModalStep { get; set; }

        /// <summary>
        /// Gets or Sets CategoryPagination
        /// </summary>
        Item CategoryPagination { get; set; }

        /// <summary>
        /// Gets or Sets Category
        /// </summary>
        Item Category { get; set; }

        /// <summary>
        /// Gets or Sets ProductPagination
        /// </summary>
        Item ProductPagination { get; set; }

        /// <summary>
        /// Gets or Sets ProductContent
        /// </summary>
        Item ProductContent { get; set; }

        /// <summary>
        /// Gets or Sets CompositionContent
        /// </summary>
        Item CompositionContent { get; set; }

        /// <summary>
        /// Gets or Sets CompositionScroll
        /// </summary>
        Item CompositionScroll { get; set; }

        /// <summary>
        /// Gets or Sets ProductPageContainer
        /// </summary>
        Item ProductPageContainer { get; set; }

        /// <summary>
        /// Gets or Sets Product
        /// </summary>
        Item Product { get; set; }

        /// <summary>
        /// Gets or Sets VoucherList
        /// </summary>
        Item VoucherList { get; set; }

        /// <summary>
        /// Define Category Grid Style
        /// </summary>
        /// <param name="items">items</param>
        /// <param name="noGrid">noGrid</param>
        void StyleAdapter(List<Category> items, bool noGrid);

        /// <summary>
        /// Define Product Grid Style
        /// </summary>
        /// <param name="items">items</param>
        /// <param name="isFullWidth">isFullWidth</param>
        /// <param name="noGrid">noGrid</param>
        void StyleAdapter(List<Product> items, bool isFullWidth, bool noGrid);
    }

    /// <summary>
    /// WindowType
    /// </summary>
    public enum WindowType : int
    {
        /// <summary>
        /// Landscape
        /// </summary>
        Landscape = 0,

        /// <summary>
        /// Portrait
        /// </summary>
        Portrait = 1,

        /// <summary>
        /// Square
        /// </summary>
        Square = 2,
    }
}
