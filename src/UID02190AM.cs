/*
 * Maintains rows of the ANAYTBM table, keyed by ANAY_CLASS and ANAY_CODE with ANAY_NAME01 as data,
 * on behalf of the UID02190A screen. Initialize must run after the inherited ZZLiveBlock, Trans
 * and ZZLOGON_ID are set, because it copies them into the helper objects that every later method
 * uses. Search, Retrieves, AddNew, Update and Delete each first check a document right for
 * "UID02190A". On a failed check or missing key they add a LogisticException to the entity's
 * Exceptions and return it instead of throwing. Search fills a grid from a configured query,
 * Retrieves navigates to or looks up one row, and AddNew, Update and Delete write through Trans
 * under row-level permission conditions.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Entity;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Ixlelin.UserPanel;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Business object whose methods take a UID02190AE screen entity, change it in place and return
    /// it, so callers read the outcome from its Exceptions and DATA_STATUS_CODE.
    /// </summary>
    public class UID02190AM : BLogic
    {
        /// <summary>
        /// Tag passed to ZZTrace.Debug so trace lines from this class can be identified.
        /// </summary>
        const string ZFILE_NAME = "UID02190AM";
        const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Query objects are rebuilt by Retrieves, Update and Delete on each call, so a value left
        /// here from one call is never reused by the next.
        /// </summary>
        CriteriaRetrieve objRetrieveEntity;
        List<EntityObject> objEntityContainer;
        Condition objCondition;
        /// <summary>
        /// Default-value helper; the constructor gives it the UID code so getDefault looks values
        /// up for this screen.
        /// </summary>
        ZZDefault objDefault = new ZZDefault();

        /// <summary>
        /// Row-level security for ANAYTBM: supplies extra conditions for read, update and delete,
        /// and the security codes stamped on new rows.
        /// </summary>
        ZZDataPermission _DataPermission = new ZZDataPermission();
        ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        ZZSetting _Setting = new ZZSetting();
        XConvert _Convert = new XConvert();

        public UID02190AM()
        {
            objDefault.UID_CODE = "UID02190A";
        }
        /// <summary>
        /// Wires the shared transaction, live block and logon id into each helper; calling any
        /// other operation before this leaves the helpers without a transaction.
        /// </summary>
        public void Initialize()
        {
            objDefault.ZZLiveBlock = ZZLiveBlock;
            objDefault.Trans = Trans;
            objDefault.ZZLOGON_ID = ZZLOGON_ID;

            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;

            _DataPermission.ZZLiveBlock = ZZLiveBlock;
            _DataPermission.Trans = Trans;
            _DataPermission.TABLE_NAME = "ANAYTBM";
            _DataPermission.ZZLOGON_ID = ZZLOGON_ID;
            // Loads the user's access rights for ANAYTBM once here; AddNew calls it again before
            // reading ACCESS_AUTH.
            _DataPermission.DataAccessRight();

            _DocsPermission.ZZLiveBlock = ZZLiveBlock;
            _DocsPermission.Trans = Trans;

            _Setting.ZZLOGON_ID = ZZLOGON_ID;
            _Setting.Trans = Trans;
        }
        /// <summary>
        /// Trims both key fields in place and returns the same instance; it adds no exceptions, and
        /// a null key throws NullReferenceException from Trim.
        /// </summary>
        public UID02190AE Verify(UID02190AE _Entity)
        {
            _Entity.ANAY_CLASS = _Entity.ANAY_CLASS.Trim();
            _Entity.ANAY_CODE = _Entity.ANAY_CODE.Trim();

            return _Entity;
        }
        /// <summary>
        /// The returned list is new, but it holds the same entity objects, each trimmed in place.
        /// </summary>
        public List<UID02190AE> Verify(List<UID02190AE> _Entitys)
        {
            List<UID02190AE> _Entitys1 = new List<UID02190AE>();

            foreach (UID02190AE _Entity in _Entitys)
            {
                _Entitys1.Add(Verify(_Entity));
            }
            return _Entitys1;
        }
        /// <summary>
        /// Replaces the two key fields and the name with whatever objDefault.getDefault returns for
        /// that column, given the current value.
        /// </summary>
        public UID02190AE Default(UID02190AE _Entity)
        {
            _Entity.ANAY_CLASS = objDefault.getDefault("ANAY_CLASS", _Entity.ANAY_CLASS);
            _Entity.ANAY_CODE = objDefault.getDefault("ANAY_CODE", _Entity.ANAY_CODE);
            _Entity.ANAY_NAME01 = objDefault.getDefault("ANAY_NAME01", _Entity.ANAY_NAME01);

            return _Entity;
        }
        public List<UID02190AE> Default(List<UID02190AE> _Entitys)
        {
            List<UID02190AE> _Entitys1 = new List<UID02190AE>();

            foreach (UID02190AE _Entity in _Entitys)
            {
                _Entitys1.Add(Default(_Entity));
            }
            return _Entitys1;
        }
        /// <summary>
        /// Fills _Entity.Wxf with a result grid from query QID02190A, filtered by up to three
        /// tag/value pairs sent by the client.
        /// </summary>
        public UID02190AE Search(XEventArgs objEventArgs, UID02190AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02190A", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02190A", "NotAccessRight", ""));
                return _Entity;
            }

            ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
            oZZSQLStatement.Trans = Trans;
            oZZSQLStatement.UID_CODE = "UID02190A";
            oZZSQLStatement.ZZLiveBlock = ZZLiveBlock;
            // The limit is one more than the requested page size, so a Top of 50 lets the reader
            // return up to 51 rows.
            oZZSQLStatement.Restrict = objEventArgs.Top + 1;
            oZZSQLStatement.Process("QID02190A");

            ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
            // Each pair T1/V1, T2/V2, T3/V3 from the event data becomes one where-clause before
            // Make builds the final SQL.
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            oZZQLite.Make();

            QueryRows qrInput = new QueryRows(Trans);

            qrInput.CommandText = oZZQLite.SQLStatement;
            qrInput.Top = oZZSQLStatement.Restrict;

            qrInput.Open();

            Wxf _Wxf = new Wxf();
            
            // Grid columns must all be declared, from the query's attribute mappings, before any
            // row is added.
            _Wxf.XDeclareStart();

            foreach (AttributeMapping attributemapping in oZZQLite.AttributeMappings)
            {
                _Wxf.XDeclare(attributemapping);
            }

            _Wxf.XDeclareFinal();

            string PK_DATA;

            ZZCOLUMN oZZCOLUMN = new ZZCOLUMN();
            oZZCOLUMN.Trans = Trans;

            while (!qrInput.EOF)
            {
                PK_DATA = "";

                _Wxf.AddNew();

                // Reader columns are read by position j, so the reader's column order must match
                // the order of AttributeMappings.
                int j = 0;
                foreach (AttributeMapping attributemapping in oZZQLite.AttributeMappings)
                {
                    object value = qrInput[j];

                    _Wxf[attributemapping.Name] = value;
                    // Loads column metadata for this table and column, which sets PK_COLUMN_BIT
                    // for the check below.
                    oZZCOLUMN.getDefault(attributemapping.TableName, attributemapping.ColumnName);

                    if (oZZCOLUMN.PK_COLUMN_BIT)
                    {
                        if (PK_DATA != "") PK_DATA = PK_DATA + "|";
                        
                        // Each key column adds its Base64-encoded "column=value" text, joined by
                        // "|"; keys ANAY_CLASS=A and ANAY_CODE=B give the encoding of
                        // "ANAY_CLASS=A", then "|", then the encoding of "ANAY_CODE=B".
                        PK_DATA = PK_DATA + ZZGeneral.Base64Encoder(attributemapping.ColumnName + "=" + value);
                    }
                    
                    j++;
                }

                _Wxf.PK_DATA = PK_DATA;
                _Wxf.Update();

                qrInput.MoveNext();
            }

            qrInput.Close();

            _Entity.Wxf = _Wxf;

            return _Entity;
        }
        /// <summary>
        /// Reads one ANAYTBM row chosen by UDEF_CODE (FIRST, LAST, NEXT, PREV, CANCEL, LOOKUP,
        /// ACTIVETAB or a key lookup) and copies it into the entity.
        /// </summary>
        public UID02190AE Retrieves(XEventArgs objEventArgs, UID02190AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02190A", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02190A", "NotAccessRight", ""));
                return _Entity;
            }

            List<UID02190AE> _Entitys = new List<UID02190AE>();

            objRetrieveEntity = new CriteriaRetrieve(typeof(ANAYTBMEntity));
            objRetrieveEntity.Top = objEventArgs.Top;
            objCondition = objRetrieveEntity.NewCondition();

            // Sort direction from settings; every branch orders by ANAY_CLASS either in this
            // direction or its reverse.
            bool ZZOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");

            string aTag, lValue, aField;
            Condition lkw;

            switch (objEventArgs.UDEF_CODE)
            {
                case "FIRST":
                    objRetrieveEntity.OrderBy("ANAY_CLASS", ZZOrderByAsc);
                    break;
                case "LAST":
                    objRetrieveEntity.OrderBy("ANAY_CLASS", !ZZOrderByAsc);
                    break;
                // Compares against P_DATA when it is set, otherwise against the current
                // ANAY_CLASS; with ascending order and class "B", it asks for ANAY_CLASS > "B" in
                // ascending order, so the first row is the next class.
                case "NEXT":
                    if (_Entity.P_DATA == "")
                    {
                        if (ZZOrderByAsc)
                        {
                            objCondition.GreaterThan("ANAY_CLASS", _Entity.ANAY_CLASS);
                        }
                        else
                        {
                            objCondition.LessThan("ANAY_CLASS", _Entity.ANAY_CLASS);
                        }
                    }
                    else
                    {
                        if (ZZOrderByAsc)
                        {
                            objCondition.GreaterThan("ANAY_CLASS", _Entity.P_DATA);
                        }
                        else
                        {
                            objCondition.LessThan("ANAY_CLASS", _Entity.P_DATA);
                        }
                    }

                    objRetrieveEntity.OrderBy("ANAY_CLASS", ZZOrderByAsc);

                    break;
                // Uses the opposite comparison and the reversed order, so the first row returned
                // is the nearest preceding class; with ascending order and class "B", it takes
                // ANAY_CLASS < "B" in descending order.
                case "PREV":
                    if (ZZOrderByAsc)
                    {
                        objCondition.LessThan("ANAY_CLASS", _Entity.ANAY_CLASS);
                    }
                    else
                    {
                        objCondition.GreaterThan("ANAY_CLASS", _Entity.ANAY_CLASS);
                    }

                    objRetrieveEntity.OrderBy("ANAY_CLASS", !ZZOrderByAsc);
                    break;
                case "CANCEL":
                    objRetrieveEntity.OrderBy("ANAY_CLASS", ZZOrderByAsc);
                    break;
                // LOOKUP_COLUMN_NAME can hold several field names separated by ";"; each field is
                // matched against the same LOOKUP_DATA value.
                case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);

                    aTag = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    lValue = objEventArgs.Data["LOOKUP_DATA"];

                    // Appending ";" means "A;B" splits into "A", "B" and a trailing empty entry,
                    // and the loop also visits that empty entry.
                    aTag = aTag + ";";
                    string[] keywords = aTag.Split(';');

                    for (int i = 0; i < keywords.Length; i++)
                    {
                        aField = keywords[i];
                        // With more than one event data entry, each field goes into its own nested
                        // condition from NewCondition; otherwise the expression is added straight
                        // to objCondition.
                        if (objEventArgs.Data.Count > 1)
                        {
                            lkw = objCondition.NewCondition();
                            lkw.Expression(aField, lValue);
                        }
                        else
                        {
                            objCondition.Expression(aField, lValue);
                        }
                    }

                    objRetrieveEntity.OrderBy("ANAY_CLASS", ZZOrderByAsc);

                    break;
                // Filters only on the keys that are not empty; with both empty the query returns
                // the first rows in ANAY_CLASS order.
                case "ACTIVETAB":
                    if (_Entity.ANAY_CLASS != "")
                    {
                        objCondition.Equals("ANAY_CLASS", _Entity.ANAY_CLASS);
                    }
                    if (_Entity.ANAY_CODE != "")
                    {
                        objCondition.Equals("ANAY_CODE", _Entity.ANAY_CODE);
                    }

                    objRetrieveEntity.OrderBy("ANAY_CLASS", ZZOrderByAsc);
                    
                    break;
                default:
                    if (_Entity.ANAY_CLASS != "")
                    {
                        objCondition.Equals("ANAY_CLASS", _Entity.ANAY_CLASS);
                    }
                    if (_Entity.ANAY_CODE != "")
                    {
                        objCondition.Equals("ANAY_CODE", _Entity.ANAY_CODE);
                    }

                    objRetrieveEntity.OrderBy("ANAY_CLASS", ZZOrderByAsc);

                    break;
            }

            // Adds the user's row-level read restrictions, so rows outside them are not returned
            // in any mode.
            _DataPermission.AccessCondition(objCondition);

            List<ANAYTBMEntity> lANAYTBMEntity = Trans.RetrieveEntitys<ANAYTBMEntity>(objRetrieveEntity);

            ZZTrace.Debug(ZFILE_NAME, "...123456..." + "[" + lANAYTBMEntity.Count);

            // An empty result gives DataEOF for NEXT, DataBOF for PREV and DataBlank for FIRST or
            // LAST. LOOKUP and ACTIVETAB return the entity unchanged, CANCEL marks it Verified,
            // and any other code leaves it unchanged.
            if (lANAYTBMEntity.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException("ANAY_CLASS", "DataEOF", "DataEOF"));
                return _Entity;
            }
            else if (lANAYTBMEntity.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("ANAY_CLASS", "DataBOF", "DataBOF"));
                return _Entity;
            }
            else if (lANAYTBMEntity.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("ANAY_CLASS", "DataBlank", "DataBlank"));
                return _Entity;
            }
            else if (lANAYTBMEntity.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            {

            }
            else if (lANAYTBMEntity.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {

            }
            else if (lANAYTBMEntity.Count == 0)
            {
                if (objEventArgs.UDEF_CODE == "CANCEL")
                {
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
            }
            else
            {
                // Only the first row is used; thanks to the ordering above, this is the nearest
                // neighbour for NEXT and PREV.
                ANAYTBMEntity ANAYTBMEntity = lANAYTBMEntity[0];

                // Sets ZZTrace's debug log flag on; nothing in this class sets it back.
                ZZTrace.IXLELIN_DEBUG_LOG = true;

                _Entity.ANAY_CLASS = ANAYTBMEntity.ANAY_CLASS;
                _Entity.ANAY_CODE = ANAYTBMEntity.ANAY_CODE;
                _Entity.ANAY_NAME01 = ANAYTBMEntity.ANAY_NAME01;

                // Audit timestamps are handed back as strings produced by XConvert.
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(ANAYTBMEntity.ZADD_DATE);
                _Entity.UZADD_USER = ANAYTBMEntity.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(ANAYTBMEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = ANAYTBMEntity.ZCHG_USER;

                // The security codes and right are copied back so the client shows the values
                // stored on the row.
                _Entity.USECURITY_CODE1 = ANAYTBMEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = ANAYTBMEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = ANAYTBMEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = ANAYTBMEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = ANAYTBMEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = ANAYTBMEntity.ZSECURITY_CODE6;
                _Entity.USECURITY_RIGHT = ANAYTBMEntity.ZSECURITY_RIGHT;

                _Entity.DATA_STATUS_CODE = "Verified";
            }

            return _Entity;
        }
        /// <summary>
        /// Inserts a new row after trimming the keys, refusing with DataExist when a row with the
        /// same ANAY_CLASS and ANAY_CODE is already stored.
        /// </summary>
        public UID02190AE AddNew(UID02190AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02190A", ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02190A", "NotAddnewRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE = "ADDNEW";

            // Verify only trims, so the count check below catches exceptions the entity already
            // carried when passed in.
            _Entity=Verify(_Entity);
            
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            ANAYTBMEntity ANAYTBMEntity = new ANAYTBMEntity();
            ZZHDKeyLib oZZHDKeyLib = new ZZHDKeyLib();
            oZZHDKeyLib.Trans = Trans;

            ANAYTBMEntity.ANAY_CLASS = _Entity.ANAY_CLASS;
            ANAYTBMEntity.ANAY_CODE = _Entity.ANAY_CODE;

            // Looks up the row by the key fields just set; Verified being true means a stored row
            // was found.
            Trans.RetrieveEntity(ANAYTBMEntity);
            
            if (ANAYTBMEntity.Verified)
            {
                _Entity.Exceptions.Add(new LogisticException("ANAY_CLASS", "DataExist", _Entity.ANAY_CLASS));
                return _Entity;
            }

            // The creation stamp uses the local server clock and the logged-on user.
            ANAYTBMEntity.ZADD_DATE = System.DateTime.Now;
            ANAYTBMEntity.ZADD_USER = ZZLOGON_ID;

            // Reloads access rights so ACCESS_AUTH holds the current user's security codes, which
            // become the new row's codes.
            _DataPermission.TABLE_NAME = "ANAYTBM";
            _DataPermission.DataAccessRight();
            ANAYTBMEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            ANAYTBMEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            ANAYTBMEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            ANAYTBMEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            ANAYTBMEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            ANAYTBMEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            ANAYTBMEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

            _Entity.UZADD_DATE = _Convert.ToDateTimeString(ANAYTBMEntity.ZADD_DATE);
            _Entity.UZADD_USER = ANAYTBMEntity.ZADD_USER;
            // ZCHG_DATE is never set on a new row, so the value returned is the conversion of its
            // initial value.
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(ANAYTBMEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = ANAYTBMEntity.ZCHG_USER;

            _Entity.USECURITY_CODE1 = ANAYTBMEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = ANAYTBMEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = ANAYTBMEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = ANAYTBMEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = ANAYTBMEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = ANAYTBMEntity.ZSECURITY_CODE6;
            _Entity.USECURITY_RIGHT = ANAYTBMEntity.ZSECURITY_RIGHT;

            ANAYTBMEntity.ANAY_CLASS = _Entity.ANAY_CLASS;
            ANAYTBMEntity.ANAY_CODE = _Entity.ANAY_CODE;
            ANAYTBMEntity.ANAY_NAME01 = _Entity.ANAY_NAME01;

            // Writes through the shared Trans; committing or rolling back is left to whoever owns
            // that transaction.
            Trans.SaveChanges(ANAYTBMEntity);

            _Entity.DATA_STATUS_CODE = "Verified";

            return _Entity;
        }
        /// <summary>
        /// Updates the name and the change stamp of an existing row; both missing keys are reported
        /// together before any lookup runs.
        /// </summary>
        public UID02190AE Update(UID02190AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02190A", ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02190A", "NotUpdateRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE = "UPDATE";

            if (_Entity.ANAY_CLASS.Trim() == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ANAY_CLASS", "DataMiss", ""));
            }
            if (_Entity.ANAY_CODE.Trim() == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ANAY_CODE", "DataMiss", ""));
            }

            _Entity = Verify(_Entity);

            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            objRetrieveEntity = new CriteriaRetrieve(typeof(ANAYTBMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("ANAY_CLASS", _Entity.ANAY_CLASS);
            objCondition.Equals("ANAY_CODE", _Entity.ANAY_CODE);

            // Limits the lookup to rows the user may update; a row that is missing or excluded by
            // this condition ends in DataNotFd.
            _DataPermission.UpdateCondition(objCondition);

            EntityObject entityObject = Trans.RetrieveEntity(objRetrieveEntity);
            
            if (entityObject != null)
            {
                ANAYTBMEntity ANAYTBMEntity = (ANAYTBMEntity)entityObject;
                
                if (ANAYTBMEntity.Verified)
                {
                    ANAYTBMEntity.ZCHG_DATE = System.DateTime.Now;
                    ANAYTBMEntity.ZCHG_USER = ZZLOGON_ID;

                    // The key fields are written back with the values they were matched on, so in
                    // effect only ANAY_NAME01 and the change stamp change; the security codes are
                    // left as stored.
                    ANAYTBMEntity.ANAY_CLASS = _Entity.ANAY_CLASS;
                    ANAYTBMEntity.ANAY_CODE = _Entity.ANAY_CODE;
                    ANAYTBMEntity.ANAY_NAME01 = _Entity.ANAY_NAME01;

                    Trans.SaveChanges(ANAYTBMEntity);

                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(ANAYTBMEntity.ZADD_DATE);
                    _Entity.UZADD_USER = ANAYTBMEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(ANAYTBMEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = ANAYTBMEntity.ZCHG_USER;

                    _Entity.USECURITY_CODE1 = ANAYTBMEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = ANAYTBMEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = ANAYTBMEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = ANAYTBMEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = ANAYTBMEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = ANAYTBMEntity.ZSECURITY_CODE6;
                    _Entity.USECURITY_RIGHT = ANAYTBMEntity.ZSECURITY_RIGHT;

                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ANAY_CLASS", "DataNotFd", ""));
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ANAY_CLASS", "DataNotFd", ""));
            }

            return _Entity;
        }
        /// <summary>
        /// Deletes one row by its two keys; unlike Update, it stops at the first missing key.
        /// </summary>
        public UID02190AE Delete(UID02190AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02190A", ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02190A", "NotDeleteRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE = "DELETE";

            if (_Entity.ANAY_CLASS.Trim() == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ANAY_CLASS", "DataMiss", ""));
                return _Entity;
            }
            if (_Entity.ANAY_CODE.Trim() == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ANAY_CODE", "DataMiss", ""));
                return _Entity;
            }

            objRetrieveEntity = new CriteriaRetrieve(typeof(ANAYTBMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("ANAY_CLASS", _Entity.ANAY_CLASS);
            objCondition.Equals("ANAY_CODE", _Entity.ANAY_CODE);

            // Limits the lookup to rows the user may delete, so a row excluded by this condition
            // is reported as DataNotFd.
            _DataPermission.DeleteCondition(objCondition);

            EntityObject entityObject = Trans.RetrieveEntity(objRetrieveEntity);

            if (entityObject != null)
            {
                if (entityObject.Verified)
                {
                    // A successful delete sets no DATA_STATUS_CODE; callers detect success by an
                    // empty Exceptions list.
                    Trans.DeleteEntity(entityObject);
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ANAY_CLASS", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ANAY_CLASS", "DataNotFd", ""));
            }

            return _Entity;
        }
        #region UserDefine
        /// <summary>
        /// Returns the entity unchanged for any custom event code.
        /// </summary>
        public UID02190AE UserDefine(XEventArgs objEventArgs, UID02190AE _Entity)
        {
            return _Entity;
        }
        #endregion
    }
}
