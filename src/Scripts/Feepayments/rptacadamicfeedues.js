// rptacadamicfeedues.aspx: the dues of a course (or, with -All-, of every course) for an academic year,
// and the students behind a figure.
function getDuesReport() {
    var course = document.getElementById('ctl00_CapPlaceHolder_ddlcourse');
    var year = document.getElementById('ctl00_CapPlaceHolder_ddlyear').value;
    var head = document.getElementById('ddlRevenueHead');
    var arrcourseid = [], arrcoursename = [];
    for (var i = 1; i < course.options.length; i++) {
        if (course.value == 0 || course.options[i].value == course.value) {
            arrcourseid.push(course.options[i].value);
            arrcoursename.push(course.options[i].text);
        }
    }
    document.getElementById('divdetails').innerHTML = '';
    Feepayments_rptacadamicfeedues.ShowDuesReport_AcadamicYear(course.value, year, course.options[course.selectedIndex].text,
        arrcourseid, arrcoursename, head.value + ',', head.options[head.selectedIndex].text + ',', function (response) {
            document.getElementById('divreport').innerHTML = response.value != null ? response.value : response.error;
            togglebtn('btnSearch');
        });
}

function onDetailsLinkClick(courseid, acadamicyear, yearid, revenueids, searchby) {
    Feepayments_rptacadamicfeedues.ShowAcadamicYearDues_Details(courseid, acadamicyear, revenueids, yearid, searchby, function (response) {
        document.getElementById('divdetails').innerHTML = response.value != null ? response.value : response.error;
    });
}
