/*
 * Builds the front screen's trestle, language and exit-pad modules from the shared window,
 * parameters and local configuration, exposing each through a read-only interface property.
 */
using ElneTro.Common;
using ElneTro.UI.Controller.Modules;
using ElneTro.UI.View.Front;

namespace ElneTro.UI.Controller;

public class FrontViewModel
{
    private readonly WindowMain _windowMain;
    private readonly Param _params;
    private readonly LocalConfig _config;

    public ITrestleModule TrestleModule { get; }
    public ILangModule LangModule { get; }
    public IExitPadModule ExitPadModule { get; }

    public FrontViewModel(WindowMain windowMain, Param parameters, LocalConfig localConfig)
    {
        _windowMain = windowMain;
        _params = parameters;
        _config = localConfig;

        TrestleModule = new TrestleModule(_windowMain, _params, _config);
        LangModule = new LangModule(_windowMain, _params, _config);
        // The exit pad gets only the window; it reads its code from LocalConfig.Instance itself.
        ExitPadModule = new ExitPadModule(_windowMain);
    }
}
