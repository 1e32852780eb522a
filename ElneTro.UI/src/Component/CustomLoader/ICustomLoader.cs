namespace ElneTro.UI.Component.CustomLoader
{
    #region using

    using ElneTro.Common;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// CustomLoaderState
    /// </summary>
    public enum CustomLoaderState : int
    {
        /// <summary>
        /// Pending
        /// </summary>
        Pending = 0,

        /// <summary>
        /// Downloaded
        /// </summary>
        Downloaded = 1,

        /// <summary>
        /// Canceled
        /// </summary>
        Canceled = 2,
    }

    /// <summary>
    /// Interface ICustomLoader
    /// </summary>
    public interface ICustomLoader
    {
        /// <summary>
        /// Gets or Sets TemplateName
        /// </summary>
        string TemplateName { get; set; }

        /// <summary>
        /// Design
        /// </summary>
        List<Parameter> Design();

        /// <summary>
        /// Gets or Sets State
        /// </summary>
        CustomLoaderState State { get; set; }

        /// <summary>
        /// Fetch Library
        /// </summary>
        void LoadLibrary();

        /// <summary>
        /// Set Params
        /// </summary>
        void OverrideData(Param param, List<Parameter> paramList);
    }
}
