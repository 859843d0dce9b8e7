// Selecting students in the lists the server writes: a header check box in row 0 and one per row,
// all in the given column of the table.

// Checks or clears every row's box as the header box is.
function OnClickHeaderCheckBox(tableId, column, headerBox)
{
    var rows = document.getElementById(tableId).rows;
    for (var i = 1; i < rows.length; i++)
    {
        var box = _rowCheckBox(rows[i], column);
        if (box && !box.disabled)
        {
            box.checked = headerBox.checked;
        }
    }
}

// Checks the header box when every row's box is checked, and clears it otherwise.
function OnClickRowCheckBox(tableId, column)
{
    var rows = document.getElementById(tableId).rows;
    var all = true;
    for (var i = 1; i < rows.length; i++)
    {
        var box = _rowCheckBox(rows[i], column);
        if (box && !box.checked)
        {
            all = false;
        }
    }
    _rowCheckBox(rows[0], column).checked = all;
}

function _rowCheckBox(row, column)
{
    var cell = row.cells[column];
    var box = cell ? cell.getElementsByTagName('input')[0] : null;
    return box && box.type == 'checkbox' ? box : null;
}
