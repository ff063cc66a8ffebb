// Namespaces that files of the core import but that hold no types (yet). Declaring them here keeps
// those using lines valid; nothing is used from them.
namespace CloudMailingManager.Domain { }
namespace Torritix.Config.Mobile.Services { }
namespace Torritix.MineLia.Mobile.Data { }
namespace Torritix.MineLia.Mobile.Localization { }
namespace Torritix.MineLia.Mobile.Resources { }
namespace Torritix.MineLia.Mobile.Services.Data { }
namespace Torritix.MineLia.Mobile.Services.Mobilecenter { }
namespace Torritix.MineLia.Mobile.Services.Mocks.Shared { }
namespace Torritix.MineLia.Mobile.Services.UI { }
namespace Torritix.MineLia.Mobile.Services.UI.TabletLayouts { }
namespace Torritix.MineLia.Mobile.Services.Web { }
namespace ValvoLin.Utilities.Collections { }
namespace ValvoLin.Utilities.Crosscutting { }
namespace ValvoLin.Utilities.DTO { }
namespace ValvoLin.Utilities.DataAccess { }
namespace ValvoLin.Utilities.ExceptionManagement { }
namespace ValvoLin.Utilities.FileManager { }
namespace ValvoLin.Utilities.MVVM { }
namespace ValvoLin.Utilities.Network.Handlers { }
namespace ValvoLin.Utilities.Services.BillingDomain { }
namespace ValvoLin.Utilities.Services.BillingService { }
namespace ValvoLin.Utilities.UI { }
