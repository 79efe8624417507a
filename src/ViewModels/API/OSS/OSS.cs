// Config imports this namespace but uses none of its types; declaring it is enough within this
// project.
namespace SolraFen.ViewModels.API.OSS
{
}
