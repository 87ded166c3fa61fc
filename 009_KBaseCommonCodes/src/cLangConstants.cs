/*
 * Loads the interface texts for one language and exposes each text as a public string field.
 * Construction stores a resource argument and a locale number, then at once runs LoadLanguages.
 * LoadLanguages builds a bs365.clsMultiLang over that resource and asks it to read the phrases for
 * the locale. It then copies each phrase's LangPhrase into the field whose name matches the lookup
 * key. Callers read the fields after construction, and the phrase table stays reachable through
 * objMultiLang. All copying happens once inside a single try block, so a failure part-way leaves
 * the later fields untouched and passes the exception to bs365.cErrorHandling rather than to the
 * caller.
 */
using System;
using bs365;
using bs365.KBase;
using System.Reflection.Emit;

namespace KBaseCommonCodes {
    /// <summary>
    /// Holds the texts as plain public fields rather than live lookups, so each value is a snapshot
    /// taken when the object is built. Only the constructor calls LoadLanguages, so getting a
    /// different language into these fields means creating a new instance; reading other phrases
    /// through objMultiLang later does not update them.
    /// </summary>
    public class cLangConstants {
        /// <summary>
        /// Phrase source created inside LoadLanguages. It stays null if the bs365.clsMultiLang
        /// constructor throws. After a successful read, callers can use its Phrases collection to
        /// fetch keys that have no field in this class.
        /// </summary>
        public bs365.clsMultiLang objMultiLang;
        /// <summary>
        /// Resource argument copied from the constructor and handed unchanged to the clsMultiLang
        /// constructor; this class never reads or checks its content.
        /// </summary>
        private string strResource = null;
        /// <summary>
        /// Locale number handed to subReadPhrases. The constructor's LCID parameter defaults to 0,
        /// and this class passes that 0 through as-is with no substitution or range check.
        /// </summary>
        private int _LCID = 0;
        private const int DEFAULT_LANGUAGE = 1;
        private const string LANGUAGEFILE = "KBaseSettings";

        //'Multi Languages Decleration

        public string LGNLOADINGDATAFROMDATABASE;
        /// <summary>
        /// Like LGNLOADINGDATAFROMDATABASE above, every field from here to THANKYOUFORBUYING,
        /// except LNGKBTYPE and LNGKBCATEGORY, starts null and gets its text from the phrase whose
        /// key is spelled exactly like the field name. Adding a field therefore needs a matching
        /// assignment in LoadLanguages and a phrase with that key in the resource; otherwise it
        /// stays null, or the lookup fails and stops the loading.
        /// </summary>
        public string LNGADDATTACHMENTS;
        public string LNGADDCATEGORY;
        public string LNGADDCATEGORYTYPE;
        public string LNGADDINGOLDCATEGORYINDB;
        public string LNGADDINGOLDCATEGORYTYPESINDB;
        public string LNGADDINGOLDCUSTOMPROPERTISINDB;
        public string LNGADDPERMISSION;
        public string LNGALLDETAILS;
        public string LNGARTICLE;
        public string LNGARTICLECATEGORY;
        public string LNGARTICLEID;
        public string LNGARTICLESUBJECT;
        public string LNGATTACHMENT;
        public string LNGBODY;
        public string LNGBROWSE;
        public string LNGCANCEL;
        public string LNGCANNOTOPENOLDVERSION;
        public string LNGCATEGORIES;
        public string LNGCATEGORY;
        public string LNGCATEGORYANDTYPE;
        public string LNGCHOOSECONNECTION;
        public string LNGCLEARSEARCH;
        public string LNGCOLLAPSEINITIALLY;
        public string LNGCOLLAPSIBLEOUTLINE;
        public string LNGCONNECTINGTODATABASE;
        public string LNGCONNECTINGTODATABASEORSPSITE;
        public string LNGCONNECTIONFAILED;
        public string LNGCOPY;
        public string LNGCOPYEMAILMSG;
        public string LNGCREATEARTICLE;
        public string LNGCREATEDBY;
        public string LNGCREATENEWACCESSDATABASE;
        public string LNGCREATENEWAPP;
        public string LNGCREATESQLDATABASE;
        public string LNGCREATINGCONNECTION;
        public string LNGCREATINGDATABASE;
        public string LNGCREATINGEXCELREPORT;
        public string LNGCREATINGPFHDEXCELREPORT;
        public string LNGCREDENTIALS;
        public string LNGCUSTOMPROPERTIES;
        public string LNGCUSTOMYESORNO;
        public string LNGCUT;
        public string LNGDATABASECREATED;
        public string LNGDATABASELOADED;
        public string LNGDATABASENAMECONTAINILLEGALCHARACTERS;
        public string LNGDATABASES;
        public string LNGDATABSEEXISTS;
        public string LNGDATE;
        public string LNGDBNOSETTING;
        public string LNGDBPATH;
        public string LNGDELETE;
        public string LNGDELETEARTICLE;
        public string LNGDELETEARTICLEMSG;
        public string LNGDELETEPERMISSION;
        public string LNGDESCRIPTION;

        /// <summary>
        /// The field list and the assignment list in LoadLanguages run in the same order. Comparing
        /// the two side by side shows a field without an assignment as a gap.
        /// </summary>
        public string LNGDONOTHAVEPERMISSIONTOUPGRADE;
        public string LNGDOWNLOAD;
        public string LNGEDIT;
        public string LNGEDITINGNOTALLOWED;
        public string LNGEMAIL;
        public string LNGEMAILRECIEVED;
        public string LNGENABLEPROXY;
        public string LNGENTERBOTHFIELDS;
        public string LNGENTERDATABASENAME;
        public string LNGENTEREMAILIDOFORGANIZATION;
        public string LNGENTERKEYDESCRIPTION;
        public string LNGENTERNAMEFORPOUTLOOK;
        public string LNGENTERPASSWORD;
        public string LNGENTERSERVERNAME;
        public string LNGENTERUSERNAME;
        public string LNGERRCONNECTIONFAILED;
        public string LNGEXCELOBJECTERROR;
        public string LNGEXIT;
        public string LNGEXITCONFIRMATION;
        public string LNGEXPORT;
        public string LNGEXPORTARTICLESCREATEDBY;
        public string LNGEXPORTCURRENTKBASEARTICAL;
        public string LNGEXPORTHTMLBODY;
        public string LNGEXPORTINGARTICLE;
        public string LNGEXPORTMULTIPPLEARTICAL;
        public string LNGEXPORTTOEXCEL;
        public string LNGFILTERPRODUCTITEMS;
        public string LNGFINDINGOLDCUSTOMPROPERTIES;
        public string LNGFINDINGOLDPROBLEMCATEGORIES;
        public string LNGFINDINGOLDPROBLEMTYPES;
        public string LNGFOLDEREXIST;
        public string LNGFROM;
        public string LNGFULLTEXTSEARCH;
        public string LNGFUNCTIONMOREDAYS;
        public string LNGGENERATE;
        public string LNGGENERATEEXCELREPORTS;
        public string LNGGROUPGENERATEDWEBKBARTICLESBY;
        public string LNGHOME;
        public string LNGHTMLBODY;
        public string LNGIMPORTANCE;
        public string LNGIMPORTINGARTICLESVERSION;
        public string LNGINCEMENTALNUMBERING;
        public string LNGINSTALLAPPAGAIN;
        public string LNGINVALIDKEY;
        public string LNGINVALIDPRODUCTOLDFOLDER;
        public string LNGKBPROBLEM;

        /// <summary>
        /// One of only two fields with an initializer, and LoadLanguages assigns neither of them.
        /// This text is therefore the same literal for every LCID, and it is still set even when
        /// loading fails at the first lookup.
        /// </summary>
        public string LNGKBTYPE = "KBase Type";
        /// <summary>
        /// Same as LNGKBTYPE: it stays at this literal whatever language is loaded, unless a caller
        /// overwrites the public field.
        /// </summary>
        public string LNGKBCATEGORY = "KBase Category";

        /// <summary>
        /// The key read for this field keeps the lowercase l in its spelling. Renaming the field
        /// alone leaves the lookup unchanged; changing the key literal would need the resource
        /// entry to change with it.
        /// </summary>
        public string LNGlICENSE;
        public string LNGLOADINGPRODUCTSETTINGSPLEASEWAIT;
        public string LNGLOGIN;
        public string LNGMAPTOKBASE;
        public string LNGMORE;
        public string LNGMOREDAYS;
        public string LNGMSGADDCATEGORY;
        public string LNGMSGADDTYPE;
        public string LNGNAME;
        public string LNGNAMEWEBPAGESBY;
        public string LNGNEW;
        public string LNGNEWARTICLE;
        public string LNGNEWVERSION;
        public string LNGNINVALIDLITERALS;
        public string LNGNO;
        public string LNGNOARTICLE;
        public string LNGNOARTICLEFOUND;
        /// <summary>
        /// Field and key are spelled identically, trailing T included. As with every phrase, the
        /// name must match a resource entry exactly for the value to load.
        /// </summary>
        public string LNGNOARTICLET;
        public string LNGNOCONNECTIONREVIEWCREDENTIALS;
        public string LNGNOCONNECTIONSQLAZURETRYAGAIN;
        public string LNGNODATA;
        public string LNGNODUPLICATE;
        public string LNGNOINTERNETCONNECTION;
        public string LNGNONE;
        public string LNGNOSEARCHTEXT;
        public string LNGNOSERVERCONNECTION;
        public string LNGNOTABLETOCREATEFOLDER;
        public string LNGNOTABLETOLOCATOUTLOOKFOLDER;
        public string LNGNOTADLETOLOADOLFOLDER;
        public string LNGNOTVALIDDBKANBAN;
        public string LNGNOUSER;
        public string LNGO2KNEEDED;
        public string LNGOK;
        public string LNGONEYEAROLD;
        public string LNGONLYNUMERIC;
        public string LNGOTHERSETTINGS;
        public string LNGOVERWRITEFILES;
        public string LNGPASSWORDCHARACTERLENGTH;
        public string LNGPASSWORDCOMBINES;
        public string LNGPASSWORDCONTAININTEGER;
        public string LNGPASSWORDCONTAINSPECIALSYMBOLS;
        public string LNGPASSWORDCONTAINUPPERCASE;
        public string LNGPASSWORDLENGTH;
        public string LNGPASTE;
        public string LNGPERMISSION;
        public string LNGPLEASEENTERONLYNUMERICVALUE;
        public string LNGPLEASETRYAGAIN;
        public string LNGPLEASEWAIT;
        public string LNGPLEASEWAITEXMDATALOADING;
        public string LNGPLEASEWAITSYNCHRONIZINGALLTASKS;
        public string LNGPRINT;
        public string LNGPROBLEMCATEGORY;
        public string LNGPROBLEMEXCELCATEGORY;
        public string LNGPROBLEMEXCELTYPE;
        public string LNGPRODUCTCATEGORY;
        public string LNGPROVIDEVALIDEMAILADDRESS;
        public string LNGPUBLISHASWEBPAGES;
        public string LNGREADONLYPROBLEM;
        public string LNGRECEIVED;
        public string LNGREFRESHING;
        public string LNGREGISTRATION;
        public string LNGREGISTRATIONFAILED;
        public string LNGREGISTRATIONPLEASEWAIT;
        public string LNGREGISTRATIONSUCCEEDED;
        public string LNGREGNOW;
        public string LNGREMOVE;
        public string LNGREPASSWORD;
        public string LNGRESTARTOUTLOOK;
        public string LNGRIGTHFOLDERPATH;
        public string LNGRUNINDEXHTMLWHENDONE;
        public string LNGSAVE;
        public string LNGSAVECONFIRMATIONMSG;
        public string LNGSAVEINPROGRESS;
        public string LNGSAVENCLOSE;
        public string LNGSEARCH;
        public string LNGSEARCHARTICLE;
        public string LNGSELECTALL;
        public string LNGSELECTCATEGORY;
        public string LNGSELECTCATEGORYANDTYPES;
        public string LNGSELECTEXISTINGSQLAZURADB;
        public string LNGSELECTFOLDERTOPLACEWEBPAGES;
        public string LNGSELECTNONE;
        public string LNGSELECTOLDFOLDER;
        public string LNGSELECTPROVIDER;
        public string LNGSELECTVALIDFOLDER;
        public string LNGSENDMEEMAIL;
        public string LNGSERACHINGTICKETS;
        public string LNGSERIALKEY;
        public string LNGSETTING;
        public string LNGSETTINGS;
        public string LNGSHORTCUTTOKBASE;
        public string LNGSHUTDOWN;
        public string LNGSIZE;
        public string LNGSPLISTDESC;
        public string LNGSQLCREATEDBPERMISSION;
        public string LNGSQLUPGRADEDBPERMISSION;
        public string LNGSTATISTICS;
        public string LNGSTRONGPASSWORDSPECI;
        public string LNGSUBJECT;
        public string LNGSUCCESSFULUPGRADEOLD;
        public string LNGSYNCALLTASKS;
        public string LNGTEXT;
        public string LNGTEXTBODY;
        public string LNGTHEREARENODATABASESETTINGS;
        public string LNGTHISARCHIVEITEMSFROMOLINTOPUBLICATION;
        public string LNGTIME;
        public string LNGTRIALENDED;
        public string LNGTYPE;
        public string LNGUNREG;
        public string LNGUNSUBSCRIBED;
        public string LNGUPGRADEMESSAGE;
        public string LNGUSEIEPROXYSETTINGS;
        public string LNGUSEREXISTS;
        public string LNGUSERNAMECONTAINILLEGALCHARACTERS;
        public string LNGVALUE;
        public string LNGWEBSTOREBUY;
        public string LNGWILLFUNCTION;
        public string LNGYES;
        public string LNGYOUCANNOTDELETEENTRIES;
        public string LNGYOUDONOTHAVEPERMISSIONTOCREATELIST;
        /// <summary>
        /// Last field filled by LoadLanguages, and the only one in the list without the LNG or LGN
        /// prefix. Its key is spelled the same way, with no prefix.
        /// </summary>
        public string THANKYOUFORBUYING;

        //Constructor to initialize global variables
        public cLangConstants(string  _strTemp, int  LCID = 0) {
            // Both values must be stored before LoadLanguages runs, because that method reads them
            // from these fields rather than taking parameters. Calling LoadLanguages first would
            // build the phrase source from a null resource and read phrases for locale 0.
            strResource = _strTemp;
            // Any int is accepted; nothing checks it before it reaches subReadPhrases.
            _LCID = LCID;
           // Loading runs inside the constructor, so every field holds loaded text, or its
           // default, before the caller receives the instance. Exceptions raised by the lookups
           // are caught inside LoadLanguages and do not leave the constructor.
           LoadLanguages();
        }

        //========================================================
        //Common Functions
        //========================================================

        private void LoadLanguages() {
            // One try covers creation, reading and every field copy, so the first exception ends
            // the whole sequence. For example, if the lookup for LNGCUT threw, LNGCUT and every
            // later field through THANKYOUFORBUYING would stay null. The fields assigned before it
            // would keep their text.
            try {
                // A new phrase source is built on each call. Because only the constructor calls
                // this method, each instance ends up owning at most one clsMultiLang.
                objMultiLang = new bs365.clsMultiLang(strResource);
                // The phrases must be read for the locale before any Phrases lookup below. Every
                // copy that follows takes whatever text this call loaded for _LCID.
                objMultiLang.subReadPhrases(_LCID);

                // Each line looks up one key and reads LangPhrase straight away. If the indexer
                // returns null for a key, that read throws NullReferenceException and the catch
                // below ends the loading. The key here uses the LGN spelling, the same as its
                // field.
                LGNLOADINGDATAFROMDATABASE = objMultiLang.Phrases["LGNLOADINGDATAFROMDATABASE"].LangPhrase;
                LNGADDATTACHMENTS = objMultiLang.Phrases["LNGADDATTACHMENTS"].LangPhrase;
                LNGADDCATEGORY = objMultiLang.Phrases["LNGADDCATEGORY"].LangPhrase;
                LNGADDCATEGORYTYPE = objMultiLang.Phrases["LNGADDCATEGORYTYPE"].LangPhrase;
                LNGADDINGOLDCATEGORYINDB = objMultiLang.Phrases["LNGADDINGOLDCATEGORYINDB"].LangPhrase;
                LNGADDINGOLDCATEGORYTYPESINDB = objMultiLang.Phrases["LNGADDINGOLDCATEGORYTYPESINDB"].LangPhrase;
                LNGADDINGOLDCUSTOMPROPERTISINDB = objMultiLang.Phrases["LNGADDINGOLDCUSTOMPROPERTISINDB"].LangPhrase;
                LNGADDPERMISSION = objMultiLang.Phrases["LNGADDPERMISSION"].LangPhrase;
                LNGALLDETAILS = objMultiLang.Phrases["LNGALLDETAILS"].LangPhrase;
                LNGARTICLE = objMultiLang.Phrases["LNGARTICLE"].LangPhrase;
                LNGARTICLECATEGORY = objMultiLang.Phrases["LNGARTICLECATEGORY"].LangPhrase;
                LNGARTICLEID = objMultiLang.Phrases["LNGARTICLEID"].LangPhrase;
                LNGARTICLESUBJECT = objMultiLang.Phrases["LNGARTICLESUBJECT"].LangPhrase;
                LNGATTACHMENT = objMultiLang.Phrases["LNGATTACHMENT"].LangPhrase;
                LNGBODY = objMultiLang.Phrases["LNGBODY"].LangPhrase;
                LNGBROWSE = objMultiLang.Phrases["LNGBROWSE"].LangPhrase;
                LNGCANCEL = objMultiLang.Phrases["LNGCANCEL"].LangPhrase;
                LNGCANNOTOPENOLDVERSION = objMultiLang.Phrases["LNGCANNOTOPENOLDVERSION"].LangPhrase;
                LNGCATEGORIES = objMultiLang.Phrases["LNGCATEGORIES"].LangPhrase;
                // LNGCATEGORY is loaded from the resource, while LNGKBCATEGORY is not. They are
                // separate fields with separate keys, so changing one text does not affect the
                // other.
                LNGCATEGORY = objMultiLang.Phrases["LNGCATEGORY"].LangPhrase;
                LNGCATEGORYANDTYPE = objMultiLang.Phrases["LNGCATEGORYANDTYPE"].LangPhrase;
                LNGCHOOSECONNECTION = objMultiLang.Phrases["LNGCHOOSECONNECTION"].LangPhrase;
                LNGCLEARSEARCH = objMultiLang.Phrases["LNGCLEARSEARCH"].LangPhrase;
                LNGCOLLAPSEINITIALLY = objMultiLang.Phrases["LNGCOLLAPSEINITIALLY"].LangPhrase;
                LNGCOLLAPSIBLEOUTLINE = objMultiLang.Phrases["LNGCOLLAPSIBLEOUTLINE"].LangPhrase;
                LNGCONNECTINGTODATABASE = objMultiLang.Phrases["LNGCONNECTINGTODATABASE"].LangPhrase;
                LNGCONNECTINGTODATABASEORSPSITE = objMultiLang.Phrases["LNGCONNECTINGTODATABASEORSPSITE"].LangPhrase;
                LNGCONNECTIONFAILED = objMultiLang.Phrases["LNGCONNECTIONFAILED"].LangPhrase;
                LNGCOPY = objMultiLang.Phrases["LNGCOPY"].LangPhrase;
                LNGCOPYEMAILMSG = objMultiLang.Phrases["LNGCOPYEMAILMSG"].LangPhrase;
                LNGCREATEARTICLE = objMultiLang.Phrases["LNGCREATEARTICLE"].LangPhrase;
                LNGCREATEDBY = objMultiLang.Phrases["LNGCREATEDBY"].LangPhrase;
                LNGCREATENEWACCESSDATABASE = objMultiLang.Phrases["LNGCREATENEWACCESSDATABASE"].LangPhrase;
                LNGCREATENEWAPP = objMultiLang.Phrases["LNGCREATENEWAPP"].LangPhrase;

                // Assignment order decides only which fields are lost on a failure. A key that
                // fails near the top leaves more fields null than one that fails near the bottom;
                // for example, a failure at LNGCREATESQLDATABASE loses every field from there on.
                LNGCREATESQLDATABASE = objMultiLang.Phrases["LNGCREATESQLDATABASE"].LangPhrase;
                LNGCREATINGCONNECTION = objMultiLang.Phrases["LNGCREATINGCONNECTION"].LangPhrase;
                LNGCREATINGDATABASE = objMultiLang.Phrases["LNGCREATINGDATABASE"].LangPhrase;
                LNGCREATINGEXCELREPORT = objMultiLang.Phrases["LNGCREATINGEXCELREPORT"].LangPhrase;
                LNGCREATINGPFHDEXCELREPORT = objMultiLang.Phrases["LNGCREATINGPFHDEXCELREPORT"].LangPhrase;
                LNGCREDENTIALS = objMultiLang.Phrases["LNGCREDENTIALS"].LangPhrase;
                LNGCUSTOMPROPERTIES = objMultiLang.Phrases["LNGCUSTOMPROPERTIES"].LangPhrase;
                LNGCUSTOMYESORNO = objMultiLang.Phrases["LNGCUSTOMYESORNO"].LangPhrase;
                LNGCUT = objMultiLang.Phrases["LNGCUT"].LangPhrase;
                LNGDATABASECREATED = objMultiLang.Phrases["LNGDATABASECREATED"].LangPhrase;
                LNGDATABASELOADED = objMultiLang.Phrases["LNGDATABASELOADED"].LangPhrase;
                LNGDATABASENAMECONTAINILLEGALCHARACTERS = objMultiLang.Phrases["LNGDATABASENAMECONTAINILLEGALCHARACTERS"].LangPhrase;
                LNGDATABASES = objMultiLang.Phrases["LNGDATABASES"].LangPhrase;
                LNGDATABSEEXISTS = objMultiLang.Phrases["LNGDATABSEEXISTS"].LangPhrase;
                LNGDATE = objMultiLang.Phrases["LNGDATE"].LangPhrase;
                LNGDBNOSETTING = objMultiLang.Phrases["LNGDBNOSETTING"].LangPhrase;
                LNGDBPATH = objMultiLang.Phrases["LNGDBPATH"].LangPhrase;
                LNGDELETE = objMultiLang.Phrases["LNGDELETE"].LangPhrase;
                LNGDELETEARTICLE = objMultiLang.Phrases["LNGDELETEARTICLE"].LangPhrase;
                LNGDELETEARTICLEMSG = objMultiLang.Phrases["LNGDELETEARTICLEMSG"].LangPhrase;
                LNGDELETEPERMISSION = objMultiLang.Phrases["LNGDELETEPERMISSION"].LangPhrase;
                LNGDESCRIPTION = objMultiLang.Phrases["LNGDESCRIPTION"].LangPhrase;
                // The literal keys are exact spelling copies of the field names, including
                // misspellings such as LNGDATABSEEXISTS above. Correcting a field name must not be
                // carried into its key unless the resource entry is renamed too.
                LNGDONOTHAVEPERMISSIONTOUPGRADE = objMultiLang.Phrases["LNGDONOTHAVEPERMISSIONTOUPGRADE"].LangPhrase;
                LNGDOWNLOAD = objMultiLang.Phrases["LNGDOWNLOAD"].LangPhrase;
                LNGEDIT = objMultiLang.Phrases["LNGEDIT"].LangPhrase;
                LNGEDITINGNOTALLOWED = objMultiLang.Phrases["LNGEDITINGNOTALLOWED"].LangPhrase;
                LNGEMAIL = objMultiLang.Phrases["LNGEMAIL"].LangPhrase;
                LNGEMAILRECIEVED = objMultiLang.Phrases["LNGEMAILRECIEVED"].LangPhrase;
                LNGENABLEPROXY = objMultiLang.Phrases["LNGENABLEPROXY"].LangPhrase;
                LNGENTERBOTHFIELDS = objMultiLang.Phrases["LNGENTERBOTHFIELDS"].LangPhrase;
                LNGENTERDATABASENAME = objMultiLang.Phrases["LNGENTERDATABASENAME"].LangPhrase;
                LNGENTEREMAILIDOFORGANIZATION = objMultiLang.Phrases["LNGENTEREMAILIDOFORGANIZATION"].LangPhrase;
                LNGENTERKEYDESCRIPTION = objMultiLang.Phrases["LNGENTERKEYDESCRIPTION"].LangPhrase;
                LNGENTERNAMEFORPOUTLOOK = objMultiLang.Phrases["LNGENTERNAMEFORPOUTLOOK"].LangPhrase;
                LNGENTERPASSWORD = objMultiLang.Phrases["LNGENTERPASSWORD"].LangPhrase;
                LNGENTERSERVERNAME = objMultiLang.Phrases["LNGENTERSERVERNAME"].LangPhrase;
                LNGENTERUSERNAME = objMultiLang.Phrases["LNGENTERUSERNAME"].LangPhrase;
                LNGERRCONNECTIONFAILED = objMultiLang.Phrases["LNGERRCONNECTIONFAILED"].LangPhrase;
                LNGEXCELOBJECTERROR = objMultiLang.Phrases["LNGEXCELOBJECTERROR"].LangPhrase;
                LNGEXIT = objMultiLang.Phrases["LNGEXIT"].LangPhrase;
                LNGEXITCONFIRMATION = objMultiLang.Phrases["LNGEXITCONFIRMATION"].LangPhrase;
                LNGEXPORT = objMultiLang.Phrases["LNGEXPORT"].LangPhrase;
                LNGEXPORTARTICLESCREATEDBY = objMultiLang.Phrases["LNGEXPORTARTICLESCREATEDBY"].LangPhrase;
                LNGEXPORTCURRENTKBASEARTICAL = objMultiLang.Phrases["LNGEXPORTCURRENTKBASEARTICAL"].LangPhrase;
                LNGEXPORTHTMLBODY = objMultiLang.Phrases["LNGEXPORTHTMLBODY"].LangPhrase;
                LNGEXPORTINGARTICLE = objMultiLang.Phrases["LNGEXPORTINGARTICLE"].LangPhrase;
                LNGEXPORTMULTIPPLEARTICAL = objMultiLang.Phrases["LNGEXPORTMULTIPPLEARTICAL"].LangPhrase;
                LNGEXPORTTOEXCEL = objMultiLang.Phrases["LNGEXPORTTOEXCEL"].LangPhrase;
                LNGFILTERPRODUCTITEMS = objMultiLang.Phrases["LNGFILTERPRODUCTITEMS"].LangPhrase;
                LNGFINDINGOLDCUSTOMPROPERTIES = objMultiLang.Phrases["LNGFINDINGOLDCUSTOMPROPERTIES"].LangPhrase;
                LNGFINDINGOLDPROBLEMCATEGORIES = objMultiLang.Phrases["LNGFINDINGOLDPROBLEMCATEGORIES"].LangPhrase;
                LNGFINDINGOLDPROBLEMTYPES = objMultiLang.Phrases["LNGFINDINGOLDPROBLEMTYPES"].LangPhrase;
                LNGFOLDEREXIST = objMultiLang.Phrases["LNGFOLDEREXIST"].LangPhrase;
                LNGFROM = objMultiLang.Phrases["LNGFROM"].LangPhrase;
                LNGFULLTEXTSEARCH = objMultiLang.Phrases["LNGFULLTEXTSEARCH"].LangPhrase;
                LNGFUNCTIONMOREDAYS = objMultiLang.Phrases["LNGFUNCTIONMOREDAYS"].LangPhrase;
                LNGGENERATE = objMultiLang.Phrases["LNGGENERATE"].LangPhrase;
                LNGGENERATEEXCELREPORTS = objMultiLang.Phrases["LNGGENERATEEXCELREPORTS"].LangPhrase;
                LNGGROUPGENERATEDWEBKBARTICLESBY = objMultiLang.Phrases["LNGGROUPGENERATEDWEBKBARTICLESBY"].LangPhrase;
                LNGHOME = objMultiLang.Phrases["LNGHOME"].LangPhrase;
                LNGHTMLBODY = objMultiLang.Phrases["LNGHTMLBODY"].LangPhrase;
                LNGIMPORTANCE = objMultiLang.Phrases["LNGIMPORTANCE"].LangPhrase;
                LNGIMPORTINGARTICLESVERSION = objMultiLang.Phrases["LNGIMPORTINGARTICLESVERSION"].LangPhrase;
                LNGINCEMENTALNUMBERING = objMultiLang.Phrases["LNGINCEMENTALNUMBERING"].LangPhrase;
                LNGINSTALLAPPAGAIN = objMultiLang.Phrases["LNGINSTALLAPPAGAIN"].LangPhrase;
                LNGINVALIDKEY = objMultiLang.Phrases["LNGINVALIDKEY"].LangPhrase;
                LNGINVALIDPRODUCTOLDFOLDER = objMultiLang.Phrases["LNGINVALIDPRODUCTOLDFOLDER"].LangPhrase;

                // Of the three LNGKB fields, only LNGKBPROBLEM is read here. LNGKBTYPE and
                // LNGKBCATEGORY keep their initializer text.
                LNGKBPROBLEM = objMultiLang.Phrases["LNGKBPROBLEM"].LangPhrase;
                
                // The key keeps the lowercase l, matching the field declaration.
                LNGlICENSE = objMultiLang.Phrases["LNGlICENSE"].LangPhrase;
                LNGLOADINGPRODUCTSETTINGSPLEASEWAIT = objMultiLang.Phrases["LNGLOADINGPRODUCTSETTINGSPLEASEWAIT"].LangPhrase;
                LNGLOGIN = objMultiLang.Phrases["LNGLOGIN"].LangPhrase;
                LNGMAPTOKBASE = objMultiLang.Phrases["LNGMAPTOKBASE"].LangPhrase;
                LNGMORE = objMultiLang.Phrases["LNGMORE"].LangPhrase;
                LNGMOREDAYS = objMultiLang.Phrases["LNGMOREDAYS"].LangPhrase;
                LNGMSGADDCATEGORY = objMultiLang.Phrases["LNGMSGADDCATEGORY"].LangPhrase;
                LNGMSGADDTYPE = objMultiLang.Phrases["LNGMSGADDTYPE"].LangPhrase;
                LNGNAME = objMultiLang.Phrases["LNGNAME"].LangPhrase;
                LNGNAMEWEBPAGESBY = objMultiLang.Phrases["LNGNAMEWEBPAGESBY"].LangPhrase;
                LNGNEW = objMultiLang.Phrases["LNGNEW"].LangPhrase;
                LNGNEWARTICLE = objMultiLang.Phrases["LNGNEWARTICLE"].LangPhrase;
                LNGNEWVERSION = objMultiLang.Phrases["LNGNEWVERSION"].LangPhrase;
                LNGNINVALIDLITERALS = objMultiLang.Phrases["LNGNINVALIDLITERALS"].LangPhrase;
                LNGNO = objMultiLang.Phrases["LNGNO"].LangPhrase;
                LNGNOARTICLE = objMultiLang.Phrases["LNGNOARTICLE"].LangPhrase;
                LNGNOARTICLEFOUND = objMultiLang.Phrases["LNGNOARTICLEFOUND"].LangPhrase;
                LNGNOARTICLET = objMultiLang.Phrases["LNGNOARTICLET"].LangPhrase;
                
                // Lookups here depend on nothing loaded earlier: each line reads only
                // objMultiLang. Any single line can be moved or removed without changing the
                // values of the others, only which fields a failure leaves empty.
                LNGNOCONNECTIONREVIEWCREDENTIALS = objMultiLang.Phrases["LNGNOCONNECTIONREVIEWCREDENTIALS"].LangPhrase;
                LNGNOCONNECTIONSQLAZURETRYAGAIN = objMultiLang.Phrases["LNGNOCONNECTIONSQLAZURETRYAGAIN"].LangPhrase;
                LNGNODATA = objMultiLang.Phrases["LNGNODATA"].LangPhrase;
                LNGNODUPLICATE = objMultiLang.Phrases["LNGNODUPLICATE"].LangPhrase;
                LNGNOINTERNETCONNECTION = objMultiLang.Phrases["LNGNOINTERNETCONNECTION"].LangPhrase;
                LNGNONE = objMultiLang.Phrases["LNGNONE"].LangPhrase;
                LNGNOSEARCHTEXT = objMultiLang.Phrases["LNGNOSEARCHTEXT"].LangPhrase;
                LNGNOSERVERCONNECTION = objMultiLang.Phrases["LNGNOSERVERCONNECTION"].LangPhrase;
                LNGNOTABLETOCREATEFOLDER = objMultiLang.Phrases["LNGNOTABLETOCREATEFOLDER"].LangPhrase;
                LNGNOTABLETOLOCATOUTLOOKFOLDER = objMultiLang.Phrases["LNGNOTABLETOLOCATOUTLOOKFOLDER"].LangPhrase;
                LNGNOTADLETOLOADOLFOLDER = objMultiLang.Phrases["LNGNOTADLETOLOADOLFOLDER"].LangPhrase;
                LNGNOTVALIDDBKANBAN = objMultiLang.Phrases["LNGNOTVALIDDBKANBAN"].LangPhrase;
                LNGNOUSER = objMultiLang.Phrases["LNGNOUSER"].LangPhrase;
                LNGO2KNEEDED = objMultiLang.Phrases["LNGO2KNEEDED"].LangPhrase;
                LNGOK = objMultiLang.Phrases["LNGOK"].LangPhrase;
                LNGONEYEAROLD = objMultiLang.Phrases["LNGONEYEAROLD"].LangPhrase;
                LNGONLYNUMERIC = objMultiLang.Phrases["LNGONLYNUMERIC"].LangPhrase;
                LNGOTHERSETTINGS = objMultiLang.Phrases["LNGOTHERSETTINGS"].LangPhrase;
                LNGOVERWRITEFILES = objMultiLang.Phrases["LNGOVERWRITEFILES"].LangPhrase;
                LNGPASSWORDCHARACTERLENGTH = objMultiLang.Phrases["LNGPASSWORDCHARACTERLENGTH"].LangPhrase;
                LNGPASSWORDCOMBINES = objMultiLang.Phrases["LNGPASSWORDCOMBINES"].LangPhrase;
                LNGPASSWORDCONTAININTEGER = objMultiLang.Phrases["LNGPASSWORDCONTAININTEGER"].LangPhrase;
                LNGPASSWORDCONTAINSPECIALSYMBOLS = objMultiLang.Phrases["LNGPASSWORDCONTAINSPECIALSYMBOLS"].LangPhrase;
                LNGPASSWORDCONTAINUPPERCASE = objMultiLang.Phrases["LNGPASSWORDCONTAINUPPERCASE"].LangPhrase;
                LNGPASSWORDLENGTH = objMultiLang.Phrases["LNGPASSWORDLENGTH"].LangPhrase;
                LNGPASTE = objMultiLang.Phrases["LNGPASTE"].LangPhrase;
                LNGPERMISSION = objMultiLang.Phrases["LNGPERMISSION"].LangPhrase;
                LNGPLEASEENTERONLYNUMERICVALUE = objMultiLang.Phrases["LNGPLEASEENTERONLYNUMERICVALUE"].LangPhrase;
                LNGPLEASETRYAGAIN = objMultiLang.Phrases["LNGPLEASETRYAGAIN"].LangPhrase;
                LNGPLEASEWAIT = objMultiLang.Phrases["LNGPLEASEWAIT"].LangPhrase;
                LNGPLEASEWAITEXMDATALOADING = objMultiLang.Phrases["LNGPLEASEWAITEXMDATALOADING"].LangPhrase;
                LNGPLEASEWAITSYNCHRONIZINGALLTASKS = objMultiLang.Phrases["LNGPLEASEWAITSYNCHRONIZINGALLTASKS"].LangPhrase;
                LNGPRINT = objMultiLang.Phrases["LNGPRINT"].LangPhrase;
                LNGPROBLEMCATEGORY = objMultiLang.Phrases["LNGPROBLEMCATEGORY"].LangPhrase;
                LNGPROBLEMEXCELCATEGORY = objMultiLang.Phrases["LNGPROBLEMEXCELCATEGORY"].LangPhrase;
                LNGPROBLEMEXCELTYPE = objMultiLang.Phrases["LNGPROBLEMEXCELTYPE"].LangPhrase;
                LNGPRODUCTCATEGORY = objMultiLang.Phrases["LNGPRODUCTCATEGORY"].LangPhrase;
                LNGPROVIDEVALIDEMAILADDRESS = objMultiLang.Phrases["LNGPROVIDEVALIDEMAILADDRESS"].LangPhrase;
                LNGPUBLISHASWEBPAGES = objMultiLang.Phrases["LNGPUBLISHASWEBPAGES"].LangPhrase;
                LNGREADONLYPROBLEM = objMultiLang.Phrases["LNGREADONLYPROBLEM"].LangPhrase;
                LNGRECEIVED = objMultiLang.Phrases["LNGRECEIVED"].LangPhrase;
                LNGREFRESHING = objMultiLang.Phrases["LNGREFRESHING"].LangPhrase;
                LNGREGISTRATION = objMultiLang.Phrases["LNGREGISTRATION"].LangPhrase;
                LNGREGISTRATIONFAILED = objMultiLang.Phrases["LNGREGISTRATIONFAILED"].LangPhrase;
                LNGREGISTRATIONPLEASEWAIT = objMultiLang.Phrases["LNGREGISTRATIONPLEASEWAIT"].LangPhrase;
                LNGREGISTRATIONSUCCEEDED = objMultiLang.Phrases["LNGREGISTRATIONSUCCEEDED"].LangPhrase;
                LNGREGNOW = objMultiLang.Phrases["LNGREGNOW"].LangPhrase;
                LNGREMOVE = objMultiLang.Phrases["LNGREMOVE"].LangPhrase;
                LNGREPASSWORD = objMultiLang.Phrases["LNGREPASSWORD"].LangPhrase;
                LNGRESTARTOUTLOOK = objMultiLang.Phrases["LNGRESTARTOUTLOOK"].LangPhrase;
                LNGRIGTHFOLDERPATH = objMultiLang.Phrases["LNGRIGTHFOLDERPATH"].LangPhrase;
                LNGRUNINDEXHTMLWHENDONE = objMultiLang.Phrases["LNGRUNINDEXHTMLWHENDONE"].LangPhrase;
                LNGSAVE = objMultiLang.Phrases["LNGSAVE"].LangPhrase;
                LNGSAVECONFIRMATIONMSG = objMultiLang.Phrases["LNGSAVECONFIRMATIONMSG"].LangPhrase;
                LNGSAVEINPROGRESS = objMultiLang.Phrases["LNGSAVEINPROGRESS"].LangPhrase;
                LNGSAVENCLOSE = objMultiLang.Phrases["LNGSAVENCLOSE"].LangPhrase;
                LNGSEARCH = objMultiLang.Phrases["LNGSEARCH"].LangPhrase;
                LNGSEARCHARTICLE = objMultiLang.Phrases["LNGSEARCHARTICLE"].LangPhrase;
                LNGSELECTALL = objMultiLang.Phrases["LNGSELECTALL"].LangPhrase;
                LNGSELECTCATEGORY = objMultiLang.Phrases["LNGSELECTCATEGORY"].LangPhrase;
                LNGSELECTCATEGORYANDTYPES = objMultiLang.Phrases["LNGSELECTCATEGORYANDTYPES"].LangPhrase;
                LNGSELECTEXISTINGSQLAZURADB = objMultiLang.Phrases["LNGSELECTEXISTINGSQLAZURADB"].LangPhrase;
                LNGSELECTFOLDERTOPLACEWEBPAGES = objMultiLang.Phrases["LNGSELECTFOLDERTOPLACEWEBPAGES"].LangPhrase;
                LNGSELECTNONE = objMultiLang.Phrases["LNGSELECTNONE"].LangPhrase;
                LNGSELECTOLDFOLDER = objMultiLang.Phrases["LNGSELECTOLDFOLDER"].LangPhrase;
                LNGSELECTPROVIDER = objMultiLang.Phrases["LNGSELECTPROVIDER"].LangPhrase;
                LNGSELECTVALIDFOLDER = objMultiLang.Phrases["LNGSELECTVALIDFOLDER"].LangPhrase;
                LNGSENDMEEMAIL = objMultiLang.Phrases["LNGSENDMEEMAIL"].LangPhrase;
                LNGSERACHINGTICKETS = objMultiLang.Phrases["LNGSERACHINGTICKETS"].LangPhrase;
                LNGSERIALKEY = objMultiLang.Phrases["LNGSERIALKEY"].LangPhrase;
                LNGSETTING = objMultiLang.Phrases["LNGSETTING"].LangPhrase;
                LNGSETTINGS = objMultiLang.Phrases["LNGSETTINGS"].LangPhrase;
                LNGSHORTCUTTOKBASE = objMultiLang.Phrases["LNGSHORTCUTTOKBASE"].LangPhrase;
                LNGSHUTDOWN = objMultiLang.Phrases["LNGSHUTDOWN"].LangPhrase;
                LNGSIZE = objMultiLang.Phrases["LNGSIZE"].LangPhrase;
                LNGSPLISTDESC = objMultiLang.Phrases["LNGSPLISTDESC"].LangPhrase;
                LNGSQLCREATEDBPERMISSION = objMultiLang.Phrases["LNGSQLCREATEDBPERMISSION"].LangPhrase;
                LNGSQLUPGRADEDBPERMISSION = objMultiLang.Phrases["LNGSQLUPGRADEDBPERMISSION"].LangPhrase;
                LNGSTATISTICS = objMultiLang.Phrases["LNGSTATISTICS"].LangPhrase;
                LNGSTRONGPASSWORDSPECI = objMultiLang.Phrases["LNGSTRONGPASSWORDSPECI"].LangPhrase;
                LNGSUBJECT = objMultiLang.Phrases["LNGSUBJECT"].LangPhrase;
                LNGSUCCESSFULUPGRADEOLD = objMultiLang.Phrases["LNGSUCCESSFULUPGRADEOLD"].LangPhrase;
                LNGSYNCALLTASKS = objMultiLang.Phrases["LNGSYNCALLTASKS"].LangPhrase;
                LNGTEXT = objMultiLang.Phrases["LNGTEXT"].LangPhrase;
                LNGTEXTBODY = objMultiLang.Phrases["LNGTEXTBODY"].LangPhrase;
                LNGTHEREARENODATABASESETTINGS = objMultiLang.Phrases["LNGTHEREARENODATABASESETTINGS"].LangPhrase;
                LNGTHISARCHIVEITEMSFROMOLINTOPUBLICATION = objMultiLang.Phrases["LNGTHISARCHIVEITEMSFROMOLINTOPUBLICATION"].LangPhrase;
                LNGTIME = objMultiLang.Phrases["LNGTIME"].LangPhrase;
                LNGTRIALENDED = objMultiLang.Phrases["LNGTRIALENDED"].LangPhrase;
                // LNGTYPE is loaded from the resource, unlike LNGKBTYPE. The two are independent
                // fields with independent keys.
                LNGTYPE = objMultiLang.Phrases["LNGTYPE"].LangPhrase;
                LNGUNREG = objMultiLang.Phrases["LNGUNREG"].LangPhrase;
                LNGUNSUBSCRIBED = objMultiLang.Phrases["LNGUNSUBSCRIBED"].LangPhrase;
                LNGUPGRADEMESSAGE = objMultiLang.Phrases["LNGUPGRADEMESSAGE"].LangPhrase;
                LNGUSEIEPROXYSETTINGS = objMultiLang.Phrases["LNGUSEIEPROXYSETTINGS"].LangPhrase;
                LNGUSEREXISTS = objMultiLang.Phrases["LNGUSEREXISTS"].LangPhrase;
                LNGUSERNAMECONTAINILLEGALCHARACTERS = objMultiLang.Phrases["LNGUSERNAMECONTAINILLEGALCHARACTERS"].LangPhrase;
                LNGVALUE = objMultiLang.Phrases["LNGVALUE"].LangPhrase;
                LNGWEBSTOREBUY = objMultiLang.Phrases["LNGWEBSTOREBUY"].LangPhrase;
                LNGWILLFUNCTION = objMultiLang.Phrases["LNGWILLFUNCTION"].LangPhrase;
                LNGYES = objMultiLang.Phrases["LNGYES"].LangPhrase;
                LNGYOUCANNOTDELETEENTRIES = objMultiLang.Phrases["LNGYOUCANNOTDELETEENTRIES"].LangPhrase;
                LNGYOUDONOTHAVEPERMISSIONTOCREATELIST = objMultiLang.Phrases["LNGYOUDONOTHAVEPERMISSIONTOCREATELIST"].LangPhrase;
                // Final copy. Reaching the end of this block means every lookup above succeeded,
                // so every field assigned in this method holds loaded text.
                THANKYOUFORBUYING = objMultiLang.Phrases["THANKYOUFORBUYING"].LangPhrase;
            } catch (Exception ex) {
                // Errors are reported by constructing bs365.cErrorHandling with three arguments.
                // The first is a stack trace that skips one frame, this method's own, so it starts
                // at the constructor, and includes file and line information. The other two are
                // the caught exception and false. Nothing is rethrown, so the constructor returns
                // an instance holding whatever fields were set before the failure.
                new bs365.cErrorHandling(new System.Diagnostics.StackTrace(1, true), ex, false);
            }
        }
    }
}
