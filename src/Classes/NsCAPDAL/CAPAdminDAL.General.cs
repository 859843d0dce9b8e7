/*
 * Reads the seat types, id and name in id order, as one table.
 */
using System;
using System.Data;

namespace NsCAPDAL
{
    public partial class CAPAdminDAL
    {
        public DataTable GetSeatTypes()
        {
            return GetDataSet("select SeatTypeId, SeatType from tblSeatTypes order by SeatTypeId").Tables[0];
        }
    }
}
