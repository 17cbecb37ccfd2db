/*
 * States a session list can be in: nothing shown yet, empty, BadPath, or still loading. None is
 * the default.
 */
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using System.IO.Compression;
using ZALDERIX.UX.Infrastructure.ViewModels;
using ZALDERIX.UX.Edit.TimeAttendance.ViewModels;
using DynamicData;
using System.Text.Json;
using ZALDERIX.Data;
using ZALDERIX.ProductActivation;
using ZALDERIX.Services;

namespace ZALDERIX.UX.RestoreSession.ViewModels
{
    public enum SessionListState { None, Empty, BadPath, Loading }
}
