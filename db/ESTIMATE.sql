-- Database of the estimate program (T-SQL). Run it in an empty database named ESTIMATE.

-- settlement modes and tax master
CREATE TABLE PCSNP_SETTLEMENT (
    Description nvarchar(50) NOT NULL,
    Settlement_Mode nvarchar(50) NOT NULL
);
GO
CREATE TABLE PCSNP_TAX (
    TaxCode nvarchar(50) NOT NULL,
    CumType nvarchar(30) NULL,
    TaxOn nvarchar(30) NULL,
    TaxOn1 nvarchar(30) NULL,
    STax nvarchar(30) NULL,
    STax1 nvarchar(30) NULL,
    TaxType nvarchar(30) NULL,
    TaxOD nvarchar(10) NULL,
    VAT float NULL,
    VAT1 float NULL,
    VAT2 float NULL,
    RoundTax int NULL
);
GO
-- number series
CREATE TABLE PCSNP_SERIES (
    Transaction_Description nvarchar(50) NOT NULL,
    Session nvarchar(20) NOT NULL,
    Prefix nvarchar(20) NOT NULL,
    CurrNo int NOT NULL
);
GO
-- masters: items, customers, opening balances, report parameters, organisation
CREATE TABLE PCSNP_ITEM (
    Particular nvarchar(150) NULL,
    Price nvarchar(50) NULL
);
GO
CREATE TABLE PCSNP_CUSTOMER (
    CustomerName nvarchar(150) NULL,
    MobileNo nvarchar(50) NULL,
    Address nvarchar(250) NULL
);
GO
CREATE TABLE PCSNP_OPNBAL (
    CustomerName nvarchar(150) NULL,
    MobileNo nvarchar(50) NULL,
    Address nvarchar(250) NULL,
    DR float NULL,
    CR float NULL,
    PmtDate datetime NULL,
    Session nvarchar(20) NULL,
    Firm nvarchar(10) NULL
);
GO
CREATE TABLE PCSNP_REPORTPARAMETER (
    Order_Header nvarchar(500) NULL,
    Order_Footer nvarchar(500) NULL,
    Order_Copies nvarchar(10) NULL
);
GO
CREATE TABLE PCSNP_ORGANIZATION (
    User_Level nvarchar(10) NULL,
    Phone_No nvarchar(50) NULL,
    Mobile_No nvarchar(50) NULL
);
GO
-- estimate lines and headers (PRINT tables: estimates printed without saving)
CREATE TABLE PCSNP_BILL (
    BillNo nvarchar(30) NULL,
    CustomerName nvarchar(150) NULL,
    Address nvarchar(250) NULL,
    MobileNo nvarchar(50) NULL,
    SNo nvarchar(20) NULL,
    Particular nvarchar(150) NULL,
    DNO nvarchar(50) NULL,
    Quantity nvarchar(50) NULL,
    Box nvarchar(50) NULL,
    PCS nvarchar(50) NULL,
    UOM nvarchar(50) NULL,
    PreRate nvarchar(50) NULL,
    LDiscPer nvarchar(50) NULL,
    LDiscAmt nvarchar(50) NULL,
    Rate nvarchar(50) NULL,
    Total nvarchar(50) NULL,
    TaxCode nvarchar(50) NULL,
    TaxableAmt nvarchar(50) NULL,
    GST nvarchar(50) NULL,
    DiscPer nvarchar(50) NULL,
    DiscAmt nvarchar(50) NULL,
    ActRate nvarchar(50) NULL,
    BillDate datetime NULL,
    BillTime nvarchar(20) NULL,
    BillStatus nvarchar(30) NULL,
    SettType nvarchar(10) NULL,
    Session nvarchar(20) NULL,
    Firm nvarchar(10) NULL
);
GO
CREATE TABLE PCSNP_PRINTBILL (
    BillNo nvarchar(30) NULL,
    CustomerName nvarchar(150) NULL,
    Address nvarchar(250) NULL,
    MobileNo nvarchar(50) NULL,
    SNo nvarchar(20) NULL,
    Particular nvarchar(150) NULL,
    DNO nvarchar(50) NULL,
    Quantity nvarchar(50) NULL,
    Box nvarchar(50) NULL,
    PCS nvarchar(50) NULL,
    UOM nvarchar(50) NULL,
    PreRate nvarchar(50) NULL,
    LDiscPer nvarchar(50) NULL,
    LDiscAmt nvarchar(50) NULL,
    Rate nvarchar(50) NULL,
    Total nvarchar(50) NULL,
    TaxCode nvarchar(50) NULL,
    TaxableAmt nvarchar(50) NULL,
    GST nvarchar(50) NULL,
    DiscPer nvarchar(50) NULL,
    DiscAmt nvarchar(50) NULL,
    ActRate nvarchar(50) NULL,
    BillDate datetime NULL,
    BillTime nvarchar(20) NULL,
    BillStatus nvarchar(30) NULL,
    SettType nvarchar(10) NULL,
    Session nvarchar(20) NULL,
    Firm nvarchar(10) NULL
);
GO
CREATE TABLE PCSNP_BILLPRINT (
    BillNo nvarchar(30) NULL,
    CustomerName nvarchar(150) NULL,
    Mobile_No nvarchar(50) NULL,
    Address nvarchar(250) NULL,
    TransportName nvarchar(150) NULL,
    Gross_Amt nvarchar(50) NULL,
    Total_Amt nvarchar(50) NULL,
    Adv_Amt nvarchar(50) NULL,
    Bal_Amt nvarchar(50) NULL,
    Tax_Amt nvarchar(50) NULL,
    GST nvarchar(50) NULL,
    PackingCharge nvarchar(50) NULL,
    ForwardingCharge nvarchar(50) NULL,
    Misc nvarchar(50) NULL,
    SettMode nvarchar(50) NULL,
    Cash nvarchar(50) NULL,
    Cheque nvarchar(50) NULL,
    ChequeNo nvarchar(50) NULL,
    CBCard nvarchar(50) NULL,
    TransferAmt nvarchar(50) NULL,
    Paytm nvarchar(50) NULL,
    Credit nvarchar(50) NULL,
    GRCredit nvarchar(50) NULL,
    CurrBal nvarchar(50) NULL,
    ModCurrBal nvarchar(50) NULL,
    TotalCase nvarchar(50) NULL,
    Remark nvarchar(250) NULL,
    BillStatus nvarchar(30) NULL,
    BillType nvarchar(30) NULL,
    SettType nvarchar(10) NULL,
    BillDate datetime NULL,
    BillTime nvarchar(20) NULL,
    BillModifyDate datetime NULL,
    BillModifyTime nvarchar(20) NULL,
    Session nvarchar(20) NULL,
    Firm nvarchar(10) NULL
);
GO
CREATE TABLE PCSNP_PRINTBILLPRINT (
    BillNo nvarchar(30) NULL,
    CustomerName nvarchar(150) NULL,
    Mobile_No nvarchar(50) NULL,
    Address nvarchar(250) NULL,
    TransportName nvarchar(150) NULL,
    Gross_Amt nvarchar(50) NULL,
    Total_Amt nvarchar(50) NULL,
    Adv_Amt nvarchar(50) NULL,
    Bal_Amt nvarchar(50) NULL,
    Tax_Amt nvarchar(50) NULL,
    GST nvarchar(50) NULL,
    PackingCharge nvarchar(50) NULL,
    ForwardingCharge nvarchar(50) NULL,
    Misc nvarchar(50) NULL,
    SettMode nvarchar(50) NULL,
    Cash nvarchar(50) NULL,
    Cheque nvarchar(50) NULL,
    ChequeNo nvarchar(50) NULL,
    CBCard nvarchar(50) NULL,
    TransferAmt nvarchar(50) NULL,
    Paytm nvarchar(50) NULL,
    Credit nvarchar(50) NULL,
    GRCredit nvarchar(50) NULL,
    CurrBal nvarchar(50) NULL,
    ModCurrBal nvarchar(50) NULL,
    TotalCase nvarchar(50) NULL,
    Remark nvarchar(250) NULL,
    BillStatus nvarchar(30) NULL,
    BillType nvarchar(30) NULL,
    SettType nvarchar(10) NULL,
    BillDate datetime NULL,
    BillTime nvarchar(20) NULL,
    BillModifyDate datetime NULL,
    BillModifyTime nvarchar(20) NULL,
    Session nvarchar(20) NULL,
    Firm nvarchar(10) NULL
);
GO
-- customer settlements and day book
CREATE TABLE PCSNP_AR_CUSTSETTLEMENT (
    AR_ReceiptNo nvarchar(30) NULL,
    PInvoiceNo nvarchar(30) NULL,
    MobileNo nvarchar(50) NULL,
    Cust_Name nvarchar(150) NULL,
    Address nvarchar(250) NULL,
    Settlement_Mode nvarchar(50) NULL,
    Received_Date datetime NULL,
    Cash_Amt nvarchar(50) NULL,
    CrCard_Amt nvarchar(50) NULL,
    Cheque_Amt nvarchar(50) NULL,
    Credit_Amt nvarchar(50) NULL,
    GRCredit_Amt nvarchar(50) NULL,
    Transfer_Amt nvarchar(50) NULL,
    PAYTM nvarchar(50) NULL,
    GST nvarchar(50) NULL,
    BillType nvarchar(30) NULL,
    Status nvarchar(30) NULL,
    Type nvarchar(10) NULL,
    DR float NULL,
    CR float NULL,
    Narration nvarchar(250) NULL,
    Session nvarchar(20) NULL,
    Firm nvarchar(10) NULL
);
GO
CREATE TABLE PCSNP_DAYBOOK_MANAGEMENT (
    Date datetime NULL,
    DayBook_Type nvarchar(30) NULL,
    Reference_No nvarchar(30) NULL,
    Settlement_Mode nvarchar(50) NULL,
    DayBook_Head nvarchar(30) NULL,
    Cash nvarchar(50) NULL,
    CBCard nvarchar(50) NULL,
    Cheque nvarchar(50) NULL,
    Credit nvarchar(50) NULL,
    GRCredit nvarchar(50) NULL,
    Transfer_Amt nvarchar(50) NULL,
    PAYTM nvarchar(50) NULL,
    TaxableAmt nvarchar(50) NULL,
    Tax nvarchar(50) NULL,
    Amount nvarchar(50) NULL,
    Pay_Amount nvarchar(50) NULL,
    BillType nvarchar(30) NULL,
    Status nvarchar(30) NULL,
    Narration nvarchar(250) NULL,
    Session nvarchar(20) NULL,
    Firm nvarchar(10) NULL
);
GO
-- number series procedures: a number is Prefix + CurrNo
CREATE PROCEDURE GETCURRBILLSERIES
    @Transaction_Description nvarchar(50),
    @Session nvarchar(20),
    @CurrNo varchar(30) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT @CurrNo = Prefix + CONVERT(VARCHAR(20), CurrNo) FROM PCSNP_SERIES WHERE Transaction_Description = @Transaction_Description AND Session = @Session;
    UPDATE PCSNP_SERIES SET CurrNo = CurrNo + 1 WHERE Transaction_Description = @Transaction_Description AND Session = @Session;
END
GO
CREATE PROCEDURE GETRECEIPTSERIES
    @Transaction_Description nvarchar(50),
    @Session nvarchar(20),
    @CurrSeries varchar(30) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT @CurrSeries = Prefix + CONVERT(VARCHAR(20), CurrNo) FROM PCSNP_SERIES WHERE Transaction_Description = @Transaction_Description AND Session = @Session;
END
GO
CREATE PROCEDURE GETCURRRECEIPTSERIES
    @Transaction_Description nvarchar(50),
    @Session nvarchar(20),
    @CurrNo varchar(30) OUTPUT
AS
BEGIN
    SET NOCOUNT ON;
    SELECT @CurrNo = Prefix + CONVERT(VARCHAR(20), CurrNo) FROM PCSNP_SERIES WHERE Transaction_Description = @Transaction_Description AND Session = @Session;
    UPDATE PCSNP_SERIES SET CurrNo = CurrNo + 1 WHERE Transaction_Description = @Transaction_Description AND Session = @Session;
END
GO
-- rows a new install needs
INSERT INTO PCSNP_SETTLEMENT (Description, Settlement_Mode) VALUES
    ('CASH', 'C - CASH PAYMENT'),
    ('CHEQUE', 'B - BANKER CHEQUE'),
    ('CREDIT CARD', 'R - CREDIT CARD'),
    ('BANK TRANSFER', 'B - BANK TRANSFER'),
    ('PAYTM', 'P - PAYTM'),
    ('CUSTOMER CREDIT', 'G - CUSTOMER CREDIT'),
    ('GOODS RETURN', 'GR - GOODS RETURN');
INSERT INTO PCSNP_TAX (TaxCode, CumType, TaxOn, TaxOn1, STax, STax1, TaxType, TaxOD, VAT, VAT1, VAT2, RoundTax) VALUES
    ('GST 5%', 'Percentage', 'On Value', 'On Value', 'Extra', 'Extra', 'None', 'N', 5, 0, 0, 0),
    ('GST 12%', 'Percentage', 'On Value', 'On Value', 'Extra', 'Extra', 'None', 'N', 12, 0, 0, 0),
    ('GST 18%', 'Percentage', 'On Value', 'On Value', 'Extra', 'Extra', 'None', 'N', 18, 0, 0, 0),
    ('GST 5% INC', 'Percentage', 'On Value', 'On Value', 'Inclusive', 'Extra', 'Low', 'N', 5, 0, 0, 50),
    ('GST 12% INC', 'Percentage', 'On Value', 'On Value', 'Inclusive', 'Extra', 'Both', 'N', 12, 0, 0, 50),
    ('GST 18% INC', 'Percentage', 'On Value', 'On Value', 'Inclusive', 'Extra', 'High', 'N', 18, 0, 0, 50);
INSERT INTO PCSNP_SERIES (Transaction_Description, Session, Prefix, CurrNo) VALUES
    ('ESTIMATE NET', '2026-2027', 'EN/', 1),
    ('ESTIMATE DISCOUNT', '2026-2027', 'ED/', 1),
    ('Receipt', '2026-2027', 'RC/', 1);
INSERT INTO PCSNP_REPORTPARAMETER (Order_Header, Order_Footer, Order_Copies) VALUES ('ESTIMATE', 'THANK YOU, VISIT AGAIN', '1');
INSERT INTO PCSNP_ORGANIZATION (User_Level, Phone_No, Mobile_No) VALUES ('T', '0000000000', '9999999999');
GO
