// Shown while a request to the server runs.

function _showProgressImage(img)
{
    img.style.visibility = 'visible';
}

function HideProgressImage(img)
{
    img.style.visibility = 'hidden';
}

// Writes a status text into the element with the given id.
function _update_status(id, text)
{
    $('#' + id).text(text);
}
