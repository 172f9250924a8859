// Microsoft.Toolkit.Mvvm's successor CommunityToolkit.Mvvm has the same API; this makes its commands
// visible under the old namespace.
global using CommunityToolkit.Mvvm.Input;

namespace Microsoft.Toolkit.Mvvm.Input
{
}
