// Functions that pages and the server-written HTML across the site call.

// Fits the frame that holds this page (when it is in one) to the page's height.
function ResizeIFrame()
{
    if (window.frameElement)
    {
        window.frameElement.style.height = document.body.scrollHeight + 'px';
    }
}

// Disables the button while its request runs; a second call enables it again.
function togglebtn(id)
{
    var btn = document.getElementById(id);
    btn.disabled = !btn.disabled;
}

// Prints the report element (AppendUtilityButtons; tblReport when no id is given) in a window of its own.
function PrintReport(id)
{
    var links = '';
    $('link[rel]').each(function () { links += "<link href='" + this.href + "' rel='stylesheet' type='text/css'/>"; });
    var win = window.open('', '_blank');
    win.document.write('<html><head><title>' + document.title + '</title>' + links + '</head><body>'
        + document.getElementById(id || 'tblReport').innerHTML + '</body></html>');
    win.document.close();
    win.focus();
    win.print();
}

// Downloads the report element as an HTML table that Excel opens.
function ExportToExcel(id)
{
    var html = '<html><head><meta charset="utf-8"/></head><body>' + document.getElementById(id).innerHTML + '</body></html>';
    var link = document.createElement('a');
    link.href = URL.createObjectURL(new Blob([html], { type: 'application/vnd.ms-excel' }));
    link.download = id + '.xls';
    document.body.appendChild(link);
    link.click();
    document.body.removeChild(link);
}

// Opens the fee card of a roll number (General.AppendFeeCardLink).
function showFeeCard(rollNo)
{
    window.open('StudentFeeCard.aspx?rollno=' + encodeURIComponent(rollNo), '_blank');
}
