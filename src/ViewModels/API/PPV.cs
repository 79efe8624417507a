namespace SolraFen.ViewModels.API
{
    /// <summary>
    /// Result of Account_GetActivePPV_1; nothing reads more than the base status.
    /// </summary>
    public class GetPPVResult_1 : BaseResultViewModel
    {
    }
}
