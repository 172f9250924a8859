/*
 * Turns a dictionary or a list of strings into a TableLegendDefinition with ColumnCount columns.
 * When Input is set, it is flattened into "key: value" strings and replaces ListInput. The list is
 * then padded with single-space strings to whole rows, and each slice of ColumnCount strings
 * becomes one row.
 */
using System.Collections.Generic;
using System.Linq;
using Telririo.Common.PrintingX.Document.Elements.TableLegend;

namespace Telririo.Common.PrintingX.Document.Elements.Legend
{
public class TimeLegendDefinitionTable
{
    public Dictionary<string, string> Input { get; set; }
    public int ColumnCount { get; set; }
    public List<string> ListInput { get; set; }

    public TimeLegendDefinitionTable(Dictionary<string, string> input, int columnCount)
    {
        Input = input;
        ColumnCount = columnCount;
    }
    public TimeLegendDefinitionTable(List<string> input, int columnCount)
    {
        ListInput = input;
        ColumnCount = columnCount;
    }
    public TableLegendDefinition CreateTimeLegendDefinitionTable()
    {
        if (Input != null)
        {
            ListInput = MergeDictionaryToList(Input);
        }

        ListInput = FillListWithSpacesToMatchColumnCount(ListInput);

        var timeLegendDefinitionTable = new TableLegendDefinition((byte)ColumnCount);

        // GetRange needs ColumnCount items from each start index, and the padding supplies them.
        // For example, 5 items in 3 columns become 6, giving rows 0-2 and 3-5.
        for (int i = 0; i < ListInput.Count; i += ColumnCount)
        {
            var inputRange = ListInput.GetRange(i, ColumnCount);
            timeLegendDefinitionTable.AddNewRow(inputRange.ToArray<object>());
        }

        return timeLegendDefinitionTable;
    }
    private List<string> FillListWithSpacesToMatchColumnCount(List<string> inputList)
    {
        // This is not a copy: the spaces are added to the list passed in, so ListInput itself
        // grows.
        var listWithSpaces = inputList;

        int spacesToAdd=0;

        if (listWithSpaces.Count > ColumnCount && ColumnCount > 0)
        {
            int multiples = 1;
            int nearestMultipleOfColumnCount = ColumnCount;
            while (nearestMultipleOfColumnCount < listWithSpaces.Count)
            {
                nearestMultipleOfColumnCount = ColumnCount * multiples;
                multiples++;
            }
            // For 7 items in 3 columns the loop stops at 9, and 9 % 7 gives 2 spaces. An exact
            // multiple such as 6 gives 6 % 6 = 0.
            spacesToAdd = (nearestMultipleOfColumnCount) % listWithSpaces.Count;
        }
        else if (listWithSpaces.Count < ColumnCount && listWithSpaces.Count > 0)
        {
            // With 2 items in 4 columns, 2 spaces are added. Equal counts or an empty list add
            // none.
            spacesToAdd = ColumnCount - listWithSpaces.Count;
        }

        listWithSpaces.AddRange(Enumerable.Range(0, spacesToAdd).Select(x => " ").ToList());

        return listWithSpaces;
    }

    public List<string> MergeDictionaryToList(Dictionary<string, string> input)
    {
        var output = new List<string>();
        foreach (var d in input)
        {
            var keyValueToStr = (d.Key.ToString()) +": " + (d.Value.ToString());
            output.Add(keyValueToStr);
        }
        return output;
    }
}
}
