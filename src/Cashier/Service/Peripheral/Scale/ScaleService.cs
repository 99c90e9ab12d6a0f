/*
 * Finds the scale currently in use by reading the using_scale JSON entry from the dictionary table
 * first. If that entry is absent, it falls back to the list in weight/weightBalance.json. It
 * returns null when neither source yields one.
 */
using System.IO;
using Cashier.Model.Peripheral.Scale;
using Cashier.Service.Sys;
using Newtonsoft.Json;

namespace Cashier.Service.Peripheral.Scale;

public class ScaleService
{
    private const string WeightConfigPath = "config/weight/scales.json";
    private const string LegacyWeightConfigPath = "weight/weightBalance.json";

    private readonly DictionaryService _dictionaryService = new DictionaryService();

    public WeightBalance? GetUsingScale()
    {
        var current = _dictionaryService.GetConfigModel<WeightBalance>("using_scale");
        if (current != null)
        {
            return current;
        }

        return GetLegacyUsingScale();
    }

    private WeightBalance? GetLegacyUsingScale()
    {
        if (!File.Exists(LegacyWeightConfigPath))
        {
            return null;
        }

        // Picks the first entry flagged IsCurrentUse; a file holding JSON null deserializes to
        // null, which the null-conditional turns into a null result.
        return JsonConvert.DeserializeObject<List<WeightBalance>>(File.ReadAllText(LegacyWeightConfigPath))?.FirstOrDefault(item => item.IsCurrentUse);
    }
}
