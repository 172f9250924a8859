/*
 * Stores a square matrix sparsely as row/column entries, with indices checked against the size
 * given at construction. Reads scan the list and return null for cells never set. MirrorData makes
 * the stored cells symmetric.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telririo.Common.ExceptionHandling;

namespace Telririo.Common.PrintingX.Document.Elements.Matrix
{
public class MatrixData
{
    private readonly List<MatrixEntry> _matrixEntries = new List<MatrixEntry>();
    private readonly int _matrixSize;

    public MatrixData(int matrixSize)
    {
        _matrixSize = matrixSize;
    }

    public bool HasData => _matrixEntries.Any();

    /// <summary>
    /// Returns the type of the first entry's value. First throws on an empty list, so check HasData
    /// first.
    /// </summary>
    public Type MatrixDataType => _matrixEntries.First().Value.GetType();

    public object this[int row, int col]
    {
        get
        {
            // AddEntry allows several entries for one cell, and SingleOrDefault throws when more
            // than one matches.
            var matrixEntry = _matrixEntries.SingleOrDefault(e => e.Row == row && e.Column == col);
            if (matrixEntry != null)
            {
                return matrixEntry.Value;
            }

            return null;
        }
    }

    public void AddEntry(int row, int col, object value)
    {
        if (!DataCanBeAdded(row, col))
        {
            throw new TelririoException("The data is not within matrix bounds");
        }

        _matrixEntries.Add(new MatrixEntry(row, col, value));
    }

    private bool DataCanBeAdded(int row, int col)
    {
        // With size 3, (2,0) is accepted, while (3,0) and (0,-1) throw.
        return row >= 0 && row < _matrixSize
            && col >= 0 && col < _matrixSize;
    }

    public void MirrorData()
    {
        // Iterates a snapshot because AddEntry grows the list. For example, (0,2)=5 with no (2,0)
        // adds (2,0)=5, while a diagonal cell matches itself and is skipped.
        foreach (var entry in _matrixEntries.ToList())
        {
            if (!_matrixEntries.Any(e => e.Column == entry.Row && e.Row == entry.Column))
            {
                AddEntry(entry.Column, entry.Row, entry.Value);
            }
        }
    }
}
}
