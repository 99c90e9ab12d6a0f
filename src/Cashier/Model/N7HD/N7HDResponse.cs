/*
 * Target type for the object converted from N7HDModel's Data token. It holds integer counters,
 * several string fields, a list of RecordsItem entries and a list of strings.
 */
using System.Collections.Generic;

namespace Cashier.Model.N7HD;

public class N7HDResponse
{
    public int total { get; set; }

    public int current { get; set; }

    public string hitCount { get; set; }

    public int pages { get; set; }

    public int size { get; set; }

    public string optimizeCountSql { get; set; }

    public List<RecordsItem> records { get; set; }

    public string searchCount { get; set; }

    public List<string> orders { get; set; }
}
