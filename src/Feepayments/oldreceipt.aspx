<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    Inherits="Feepayments_oldreceipt" Title="Old Receipt" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

    <script src="../JS/AjaxRequest1.js" type="text/javascript"></script>

    <script src="../JS/General.js" type="text/javascript"></script>

    <script type="text/javascript">

var _ptxtreceiptno,_ptxtfromdate,_ptxttodate,_divreceipt,_prbreceipt,_prbother,_divreceiptreport,_proptyear1,_proptyear2;
var _divreceiptnumber,_pddlofficer;

window.onload = function()
{
    ResizeIFrame();
    _ptxtreceiptno = document.getElementById('_ctl2_txtReceiptNo');
    _ptxtfromdate = document.getElementById('_ctl2_txtFrom');
    _ptxttodate = document.getElementById('_ctl2_txtTo');
    _divreceipt = document.getElementById('_divreceipt');
    _prbreceipt = document.getElementById('_ctl2_rbreceipt');
    _prbother = document.getElementById('_ctl2_rbother');
    _divreceiptreport = document.getElementById('_ctl2_divreceipt');
    _proptyear1 = document.getElementById('_rdbyear1');
    _proptyear2 = document.getElementById('_rdbyear2');
    _divreceiptnumber = document.getElementById('_divreceiptnumber');
    _pddlofficer = document.getElementById('_ddlfofficer');
    _update_status('_divstatus',_ptxtreceiptno.value,'','','0');
}

function _showReceipts()
{
    var fromdate = '';
    var todate = '';
    
    if(_ptxtreceiptno.value== '' && _ptxtfromdate.value== '' && _ptxttodate.value== '')
    {
        alert('please give receipt.no or from date - todate');
        return;
    }
    
    if(_ptxtfromdate.value != '' || _ptxttodate.value != '')
    {
        if(_ptxtfromdate.value == '')
        {
            alert('please give from date');
            _ptxtfromdate.focus();
            return;
        }
        if(_ptxttodate.value == '')
        {
            alert('please give to date');
            _ptxttodate.focus();
            return;
        }
        fromdate = _ptxtfromdate.value;
        todate = _ptxttodate.value;
        var ret = checkdate(_ptxtfromdate);
        if(ret != 0)
        {
            _ptxtfromdate.focus();
            return;
        }
        ret = checkdate(_ptxttodate);
        if(ret != 0)
        {
            _ptxttodate.focus();
            return;
        }
    }
    _divreceipt.innerHTML = '';
    _showProgressImage(_imgprogress);
    Feepayments_oldreceipt.ShowReceipts(_ptxtreceiptno.value,fromdate,todate,ShowReceipts_CallBack);
}

function ShowReceipts_CallBack(response)
{
    HideProgressImage(_imgprogress);
    document.getElementById('_divreceipt').innerHTML = response.value;
    ResizeIFrame();
    return;
}

function _showReceiptNumber()
{
    if(document.getElementById('_ctl2_rbother').checked==false)
    {
        if(_pddlofficer.selectedIndex == 0)
        {
            alert('please select officer');
            return;
        }
        _divreceiptnumber.innerHTML = '';
        _showProgressImage(_imgotherprgimage);
        var officerid = document.getElementById('_ddlfofficer').value;
        var yearid;
        if(document.getElementById('_rdbyear1').checked==true)
        {
            yearid = document.getElementById('_rdbyear1').value;
        }
        else
        {
            yearid = document.getElementById('_rdbyear2').value;
        }
        AjaxGeneral.ShowReceiptNumbers(officerid,yearid,ShowReceiptNumber_CallBack);
    }
}

function ShowReceiptNumber_CallBack(response)
{
    HideProgressImage(_imgotherprgimage);
    var ret = response.value;
    if(ret != '')
    {
        _ptxtreceiptno.value = ret;
        HideProgressImage(_imgotherprgimage);
    }
    else
    {
        alert('Sorry, all receipt.nos are alloted');
        _prbreceipt.checked = true;
    }
    document.getElementById('_divreceiptnumber').innerHTML = '';
    return;
}

    </script>

    <script type="text/javascript">

var _popupObjects = new Array();
var _popupTitles = new Array();
var _pimgprogressid;
    
    function _showPopup(path,title,width,height)
    {
	    var Id="_popup_"+Math.random();
	    _popupObjects.push(Id);
	    _popupTitles.push(title);
	    var frameid='frame'+Id;
    	
	    var win =   "<div class='popupContainer' style='height:"+(height)+"px;width:"+(width)+"px;z-index:999999' id='Film"+Id+"'>"+
				    "<div class='popupHeading' style='float:left'>";
				    if(document.getElementById('_divreceiptnumber').style.visibility == 'visible')
                    {
                        win = win + "<div style='float:left;padding-top:2px'><img id='_imgotherprgimage' src='../Images/progress.gif' alt='Progress' style='visibility:hidden'/></div>";
                    }
		    
		    win = win +	    "<div style='float:left'><span class='popupTitle' id='messageboxtitle"+Id+"' onmousedown='initializedragieFilm(\""+Id+"\")'  style='cursor:move'></span></div>"+
					    "<div style='float:right'>"+
					    "<img src='../Images/close.png' onclick='_hidePopup(\""+Id+"\")' title='Click to close' style='cursor:pointer' alt=''/></div>"+
				    "</div>"+
				    "<div style='clear: both'>"+
				    "<iframe style='width:"+(width-2)+"px;height:"+(height-25)+"px;z-index:999999' id='"+frameid+"' name='"+frameid+"' src='"+path+"' frameborder='0'></iframe>"+
				    "</div></div>";
				    
	    document.getElementById("Film"+Id).innerHTML = win;
	    return false;
    }
    
    function _hidePopup(Id)
    {
	    document.getElementById(Id).value = document.getElementById("txtother").value;
	    var msgobjekt = document.getElementById("Film"+Id);
	    document.body.removeChild(msgobjekt);
    }

    function _encodeText(value)
    {
        var div = document.createElement('div');
        div.appendChild(document.createTextNode(value));
        return div.innerHTML;
    }

    function _showReceipt(rno,rdate)
    {
        var frameid='framepopup';
        var win =   "<div class='popupContainer' style='height:"+300+"px;width:"+730+"px;z-index:999999' id='FilmReceipt'>"+
				    "<div class='popupHeading' style='float:left'>"+
				    "<div id='_divprogress' style='float:left;padding-top:2px'>"+
				    "<img id='_imgprogress' src='../Images/progress.gif' alt='Progress' style='visibility:hidden'/></div>"+
				    "<div style='float:left'>"+
					    "<span class='popupTitle' id='_poptitle' >"+_encodeText(rno)+" - "+_encodeText(rdate)+"</span></div>"+
					    "<div style='float:right'>"+
					    "<img src='../Images/close.png' onclick='_hidePopup1(\"FilmReceipt\")' title='Click to close' style='cursor:pointer' alt=''/>"+
					    "</div>"+
				    "</div>"+
				    "<div style='clear: both'>"+
				    "<div style='width:"+(730-2)+"px;height:"+(300-25)+"px;overflow:auto;background-color:White' id='"+frameid+"'>";
				    win = win + "</div>"+"</div></div>";
				    
	    var film = document.getElementById('FilmReceipt');
	    if (film == null)
	    {
	        film = document.createElement('div');
	        film.id = 'FilmReceipt';
	        document.body.appendChild(film);
	    }
	    film.innerHTML = win;
	    Feepayments_oldreceipt.ShowReceipts(rno,rdate,'',function(response)
	    {
	        document.getElementById(frameid).innerHTML = response.value;
	        document.getElementById('tblReport').style.display = '';
	    });
	    return false;
    }

    function _hidePopup1(Id)
    {
	    var msgobjekt = document.getElementById(Id);
	    document.body.removeChild(msgobjekt);
    }

checkdate = function(objName) {
	var datefield = objName;
	if (chkdate(objName) == false) {
			datefield.select();
			alert("That date is invalid.\nPlease try again.");
			datefield.focus();
			return 1;
		}
		else
		{
			return 0;
		}
	}
	
function chkdate(objName) {
	var strDatestyle = "DD/MM/YYYY";
	var strDate;
	var strDateArray;
	var strDay;
	var strMonth;
	var strYear;
	var intday;
	var intMonth;
	var intYear;
	var booFound = false;
	var datefield = objName;
	var strSeparatorArray = new Array("-"," ","/",".");
	var intElementNr;
	var err = 0;
	var strMonthArray = new Array(12);
	strMonthArray[0] = "Jan";
	strMonthArray[1] = "Feb";
	strMonthArray[2] = "Mar";
	strMonthArray[3] = "Apr";
	strMonthArray[4] = "May";
	strMonthArray[5] = "Jun";
	strMonthArray[6] = "Jul";
	strMonthArray[7] = "Aug";
	strMonthArray[8] = "Sep";
	strMonthArray[9] = "Oct";
	strMonthArray[10] = "Nov";
	strMonthArray[11] = "Dec";
	strDate = datefield.value;
	if (strDate.length < 1) {
		return true;
	}
	for (intElementNr = 0; intElementNr < strSeparatorArray.length; intElementNr++) {
	if (strDate.indexOf(strSeparatorArray[intElementNr]) != -1) {
		strDateArray = strDate.split(strSeparatorArray[intElementNr]);
		if (strDateArray.length != 3) {
			err = 1;
			return false;
		}
		else {
			strDay = strDateArray[0];
			strMonth = strDateArray[1];
			strYear = strDateArray[2];
		}
		booFound = true;
		}
	}
	if (booFound == false) {
		if (strDate.length>5) {
			strDay = strDate.substr(0, 2);
			strMonth = strDate.substr(2, 2);
			strYear = strDate.substr(4);
		}
	}
	if(isNaN(strYear))
	{
        return false;
	}
	if(strYear.length != 4)
	{
        return false;
	}
	strTemp = strDay;
	strDay = strMonth;
	strMonth = strTemp;
	
	intday = parseInt(strDay, 10);
	if (isNaN(intday)) {
		err = 2;
		return false;
	}
	intMonth = parseInt(strMonth, 10);
	if (isNaN(intMonth)) {
		for (i = 0;i<12;i++) {
			if (strMonth.toUpperCase() == strMonthArray[i].toUpperCase()) {
				intMonth = i+1;
				strMonth = strMonthArray[i];
				i = 12;
			}
		}
		if (isNaN(intMonth)) {
			err = 3;
			return false;
		}
	}
	intYear = parseInt(strYear, 10);
	if (isNaN(intYear)) {
		err = 4;
		return false;
	}
	return true;
}

var _msgvisibility = 'visible';
var _screenwidth;
function _onScroll()
{
	_screenwidth = window.innerWidth-510;

	for(var i=0;i<_popupObjects.length;i++)
	{
		if(document.getElementById("Film"+_popupObjects[i]))
		{
		    document.getElementById("Film"+_popupObjects[i]).style.left = _screenwidth+'px';
		    document.getElementById("Film"+_popupObjects[i]).style.top = '50px';
		}
	}
}

var body = document.body,
    timer;

window.addEventListener('scroll', function() {
  clearTimeout(timer);
  if(!body.classList.contains('.disable-hover'))
  {
    body.classList.add('disable-hover')
  }
  _onScroll();
  
  timer = setTimeout(function(){
    body.classList.remove('disable-hover')
  },500);
}, false);

    </script>

    <div class="formHeading">
        Receipt Search
    </div>
    <div style="float: left">
        <div id="_divreceiptnumber">
        </div>
    </div>
    <div style="height: auto; margin-left: 5px; width: 450px">
        <div style="padding-left: 5px; margin-top: 8px; font-size: medium; width: auto;">
            <span class="labelStyle" style="font-weight: 400">Receipt No.</span>
            <input type="text" id="_ctl2_txtReceiptNo" class="textbox" maxlength="15" autocomplete="off"
                style="width: 140px" />
        </div>
        <div id="_div1" style="width: auto; padding-top: 10px; padding-right: 2px;">
            <span class="labelStyle" style="font-weight: 400">From</span>
            <input type="text" id="_ctl2_txtFrom" size="9" class="textbox" autocomplete="off" />
            <span class="labelStyle" style="font-weight: 400">To</span>
            <input type="text" id="_ctl2_txtTo" size="9" class="textbox" autocomplete="off" />
        </div>
        <div style="clear: both">
        </div>
        <div id="_div2" style="width: auto; margin-top: 10px">
            <div style="float: left;">
                <input type="radio" id="_ctl2_rbreceipt" name="receipt" checked="checked" />
            </div>
            <div style="float: left">
                <span class="labelStyle" style="font-weight: 400">Receipt Book</span>
            </div>
            <div style="float: left; padding-top: 4px;">
                <input type="radio" id="_ctl2_rbother" name="receipt" />
            </div>
            <div style="float: left; padding-top: 4px;">
                <select id="_ddlfofficer" class="dropdown" onchange="_showReceiptNumber()">
                    <option value="0">--select--</option>
                    <option value="4">Degree  &amp; Diploma College(D)</option>
                    <option value="5">Pharmacy College(P)</option>
                    <option value="7">Polytechnic(P)</option>
                    <option value="8">Polytechnic(J)</option>
                    <option value="3">Commerce Degree College(J)</option>
                    <option value="2">Commerce Degree College(P)</option>
                    <option value="11">Degree College(H)</option>
                    <option value="9">P.G  &amp;  Engineering College(H)</option>
                    <option value="1">Engineering College(P)</option>
                    <option value="10">Engineering College(J)</option>
                    <option value="6">Pharmacy College(J)</option>
                </select>
            </div>
            <div style="float: left; padding-top: 4px;">
                <input type="radio" id="_rdbyear1" name="rdbyear" value="1" checked="checked" onclick="_showReceiptNumber()" /><label
                    for="_rdbyear1">Year 2011 - 2012</label>
                <input type="radio" id="_rdbyear2" name="rdbyear" value="2" onclick="_showReceiptNumber()" /><label for="_rdbyear2">Year 2012 - 2013</label>
            </div>
        </div>
        <div style="float: left; width: 160px; margin-top: 10px; margin-left: 60px;">
            <input type="button" id="btnsearch" value="Search" class="buttonStyle" onclick="_showReceipts()" />
        </div>
        <div style="float: left; padding-top: 2px;">
            <img id="_imgprogress" src="../Images/progress.gif" alt="Progress" style="visibility: hidden" />
            <img id="_imgotherprgimage" src="../Images/progress.gif" alt="Progress" style="visibility: hidden" />
        </div>
    </div>
    <div style="clear: both">
    </div>
    <center>
        <div id="_divreceipt">
        </div>
        <div id="_divreceiptreport">
        </div>
    </center>
    <div id="_divstatus" class="style24">
    </div>
</asp:Content>
