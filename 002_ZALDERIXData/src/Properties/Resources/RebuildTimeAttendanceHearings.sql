-- Days are keyed by their date, hearings refer to their day by date and keep their times in HearingTimeSpans;
-- the legacy import columns and table go, and the roaming configuration table comes in.
PRAGMA foreign_keys = 0;

DROP TABLE "ImportHistory";

CREATE TABLE "ef_temp_TimeAttendances" (
    "EntryDate" TEXT NOT NULL CONSTRAINT "PK_TimeAttendances" PRIMARY KEY,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "HoursAdminA" TEXT NOT NULL,
    "HoursAdminB" TEXT NOT NULL,
    "HoursClosed" TEXT NOT NULL,
    "HoursNonSalary" TEXT NOT NULL,
    "HoursSalary" TEXT NOT NULL,
    "HoursTravel" TEXT NOT NULL,
    "IsHoliday" INTEGER NOT NULL,
    "LeaveHours" TEXT NOT NULL,
    "LeaveSpecify" TEXT NULL,
    "LeaveType" INTEGER NOT NULL,
    "MilesTravel" TEXT NOT NULL,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "Notes" TEXT NULL,
    "OthersOfficial" TEXT NOT NULL,
    "OthersSpecify" TEXT NULL,
    "OthersSubstitute" TEXT NOT NULL
);
INSERT OR IGNORE INTO "ef_temp_TimeAttendances" ("EntryDate", "CreationTimestamp", "HoursAdminA", "HoursAdminB", "HoursClosed", "HoursNonSalary", "HoursSalary", "HoursTravel", "IsHoliday", "LeaveHours", "LeaveSpecify", "LeaveType", "MilesTravel", "ModificationTimestamp", "Notes", "OthersOfficial", "OthersSpecify", "OthersSubstitute")
SELECT date("EntryDateTime"), "CreationTimestamp", "HoursAdminA", "HoursAdminB", "HoursClosed", "HoursNonSalary", "HoursSalary", "HoursTravel", "IsHoliday", "LeaveHours", "LeaveSpecify", "LeaveType", "MilesTravel", "ModificationTimestamp", "Notes", "OthersOfficial", "OthersSpecify", "OthersSubstitute"
FROM "TimeAttendances" ORDER BY "Id";
ALTER TABLE "TimeAttendances" RENAME TO "TimeAttendances_Legacy";
ALTER TABLE "ef_temp_TimeAttendances" RENAME TO "TimeAttendances";
DROP TRIGGER IF EXISTS "TimeAttendances_CreationTimestamp";
DROP TRIGGER IF EXISTS "TimeAttendances_ModificationTimestamp";
CREATE TRIGGER "TimeAttendances_CreationTimestamp" AFTER INSERT ON "TimeAttendances" FOR EACH ROW
BEGIN
    UPDATE "TimeAttendances" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "TimeAttendances_ModificationTimestamp" AFTER UPDATE ON "TimeAttendances" FOR EACH ROW
BEGIN
    UPDATE "TimeAttendances" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "HearingTimeSpans" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_HearingTimeSpans" PRIMARY KEY AUTOINCREMENT,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "End" TEXT NULL,
    "HearingId" INTEGER NOT NULL,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "Start" TEXT NULL,
    CONSTRAINT "FK_HearingTimeSpans_Hearings_HearingId" FOREIGN KEY ("HearingId") REFERENCES "Hearings" ("Id") ON DELETE CASCADE
);
INSERT INTO "HearingTimeSpans" ("HearingId", "Start", "End", "CreationTimestamp", "ModificationTimestamp")
SELECT "Id", substr("Start", 1, 5), substr("End", 1, 5), "CreationTimestamp", "ModificationTimestamp"
FROM "Hearings" WHERE "Start" <> "End";
CREATE INDEX "IX_HearingTimeSpans_HearingId" ON "HearingTimeSpans" ("HearingId");
CREATE TRIGGER "HearingTimeSpans_CreationTimestamp" AFTER INSERT ON "HearingTimeSpans" FOR EACH ROW
BEGIN
    UPDATE "HearingTimeSpans" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "HearingTimeSpans_ModificationTimestamp" AFTER UPDATE ON "HearingTimeSpans" FOR EACH ROW
BEGIN
    UPDATE "HearingTimeSpans" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "ef_temp_Hearings" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Hearings" PRIMARY KEY AUTOINCREMENT,
    "DayEntryDate" TEXT NOT NULL,
    "CaseCaption" TEXT NULL,
    "CaseNumber" TEXT NULL,
    "City" TEXT NULL,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "HearingType" TEXT NULL,
    "Hours" TEXT NOT NULL,
    "IsSubstitute" INTEGER NOT NULL,
    "JudgeInitials" TEXT NULL,
    "JudgeType" INTEGER NOT NULL,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "Notes" TEXT NULL,
    "OrdinaryPages" INTEGER NOT NULL,
    "RealtimePages" INTEGER NOT NULL,
    CONSTRAINT "FK_Hearings_TimeAttendances_DayEntryDate" FOREIGN KEY ("DayEntryDate") REFERENCES "TimeAttendances" ("EntryDate") ON DELETE CASCADE
);
INSERT INTO "ef_temp_Hearings" ("Id", "DayEntryDate", "CaseCaption", "CaseNumber", "City", "CreationTimestamp", "HearingType", "Hours", "IsSubstitute", "JudgeInitials", "JudgeType", "ModificationTimestamp", "Notes", "OrdinaryPages", "RealtimePages")
SELECT "Id", (SELECT date(d."EntryDateTime") FROM "TimeAttendances_Legacy" d WHERE d."Id" = "DayId"), "CaseCaption", "CaseNumber", "City", "CreationTimestamp", "HearingType", "Hours", "JudgeCapacity" <> 0, "JudgeInitials", "JudgeType", "ModificationTimestamp", "Notes", "OrdinaryPages", "RealtimePages"
FROM "Hearings";
DROP TABLE "Hearings";
ALTER TABLE "ef_temp_Hearings" RENAME TO "Hearings";
CREATE INDEX "IX_Hearings_DayEntryDate" ON "Hearings" ("DayEntryDate");
DROP TRIGGER IF EXISTS "Hearings_CreationTimestamp";
DROP TRIGGER IF EXISTS "Hearings_ModificationTimestamp";
CREATE TRIGGER "Hearings_CreationTimestamp" AFTER INSERT ON "Hearings" FOR EACH ROW
BEGIN
    UPDATE "Hearings" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Hearings_ModificationTimestamp" AFTER UPDATE ON "Hearings" FOR EACH ROW
BEGIN
    UPDATE "Hearings" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "ef_temp_Cities" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Cities" PRIMARY KEY AUTOINCREMENT,
    "CityName" TEXT NULL,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP
);
INSERT INTO "ef_temp_Cities" ("Id", "CityName", "CreationTimestamp", "ModificationTimestamp")
SELECT "Id", "CityName", "CreationTimestamp", "ModificationTimestamp"
FROM "Cities";
DROP TABLE "Cities";
ALTER TABLE "ef_temp_Cities" RENAME TO "Cities";
CREATE UNIQUE INDEX "IX_Cities_CityName" ON "Cities" ("CityName");
DROP TRIGGER IF EXISTS "Cities_CreationTimestamp";
DROP TRIGGER IF EXISTS "Cities_ModificationTimestamp";
CREATE TRIGGER "Cities_CreationTimestamp" AFTER INSERT ON "Cities" FOR EACH ROW
BEGIN
    UPDATE "Cities" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Cities_ModificationTimestamp" AFTER UPDATE ON "Cities" FOR EACH ROW
BEGIN
    UPDATE "Cities" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "ef_temp_Clients" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Clients" PRIMARY KEY AUTOINCREMENT,
    "FirmId" INTEGER NULL,
    "AsstEmail" TEXT NULL,
    "AsstName" TEXT NULL,
    "AsstPhone" TEXT NULL,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "FirstName" TEXT NOT NULL,
    "LastName" TEXT NOT NULL,
    "MiddleInitial" TEXT NULL,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "PrivateEmail" TEXT NULL,
    "PrivateFax" TEXT NULL,
    "PrivatePhone" TEXT NULL,
    CONSTRAINT "FK_Clients_Firms_FirmId" FOREIGN KEY ("FirmId") REFERENCES "Firms" ("Id") ON DELETE SET NULL
);
INSERT INTO "ef_temp_Clients" ("Id", "FirmId", "AsstEmail", "AsstName", "AsstPhone", "CreationTimestamp", "FirstName", "LastName", "MiddleInitial", "ModificationTimestamp", "PrivateEmail", "PrivateFax", "PrivatePhone")
SELECT "Id", "FirmId", "AsstEmail", "AsstName", "AsstPhone", "CreationTimestamp", "FirstName", "LastName", "MiddleInitial", "ModificationTimestamp", "PrivateEmail", "PrivateFax", "PrivatePhone"
FROM "Clients";
DROP TABLE "Clients";
ALTER TABLE "ef_temp_Clients" RENAME TO "Clients";
CREATE INDEX "IX_Clients_FirmId" ON "Clients" ("FirmId");
DROP TRIGGER IF EXISTS "Clients_CreationTimestamp";
DROP TRIGGER IF EXISTS "Clients_ModificationTimestamp";
CREATE TRIGGER "Clients_CreationTimestamp" AFTER INSERT ON "Clients" FOR EACH ROW
BEGIN
    UPDATE "Clients" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Clients_ModificationTimestamp" AFTER UPDATE ON "Clients" FOR EACH ROW
BEGIN
    UPDATE "Clients" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "ef_temp_DepreciationItems" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_DepreciationItems" PRIMARY KEY AUTOINCREMENT,
    "AcquiredDate" TEXT NOT NULL,
    "Amount" TEXT NOT NULL,
    "Cost" TEXT NOT NULL,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "DepreciationYear" INTEGER NOT NULL,
    "EntryDate" TEXT NOT NULL,
    "Method" TEXT NULL,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "PreviousDepreciation" TEXT NOT NULL,
    "PropertyDescription" TEXT NULL,
    "Rate" TEXT NOT NULL
);
INSERT INTO "ef_temp_DepreciationItems" ("Id", "AcquiredDate", "Amount", "Cost", "CreationTimestamp", "DepreciationYear", "EntryDate", "Method", "ModificationTimestamp", "PreviousDepreciation", "PropertyDescription", "Rate")
SELECT "Id", "AcquiredDate", "Amount", "Cost", "CreationTimestamp", "DepreciationYear", "EntryDate", "Method", "ModificationTimestamp", "PreviousDepreciation", "PropertyDescription", "Rate"
FROM "DepreciationItems";
DROP TABLE "DepreciationItems";
ALTER TABLE "ef_temp_DepreciationItems" RENAME TO "DepreciationItems";
DROP TRIGGER IF EXISTS "DepreciationItems_CreationTimestamp";
DROP TRIGGER IF EXISTS "DepreciationItems_ModificationTimestamp";
CREATE TRIGGER "DepreciationItems_CreationTimestamp" AFTER INSERT ON "DepreciationItems" FOR EACH ROW
BEGIN
    UPDATE "DepreciationItems" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "DepreciationItems_ModificationTimestamp" AFTER UPDATE ON "DepreciationItems" FOR EACH ROW
BEGIN
    UPDATE "DepreciationItems" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "ef_temp_Expenses" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Expenses" PRIMARY KEY AUTOINCREMENT,
    "PayeeId" INTEGER NOT NULL,
    "Amount" TEXT NOT NULL,
    "CheckNumber" TEXT NULL,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "ExpenseDate" TEXT NOT NULL,
    "ExpenseType" INTEGER NOT NULL,
    "InvoiceNumber" TEXT NULL,
    "Itemize" TEXT NULL,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    CONSTRAINT "FK_Expenses_Payees_PayeeId" FOREIGN KEY ("PayeeId") REFERENCES "Payees" ("Id") ON DELETE CASCADE
);
INSERT INTO "ef_temp_Expenses" ("Id", "PayeeId", "Amount", "CheckNumber", "CreationTimestamp", "ExpenseDate", "ExpenseType", "InvoiceNumber", "Itemize", "ModificationTimestamp")
SELECT "Id", "PayeeId", "Amount", "CheckNumber", "CreationTimestamp", "ExpenseDate", "ExpenseType", "InvoiceNumber", "Itemize", "ModificationTimestamp"
FROM "Expenses";
DROP TABLE "Expenses";
ALTER TABLE "ef_temp_Expenses" RENAME TO "Expenses";
CREATE INDEX "IX_Expenses_PayeeId" ON "Expenses" ("PayeeId");
DROP TRIGGER IF EXISTS "Expenses_CreationTimestamp";
DROP TRIGGER IF EXISTS "Expenses_ModificationTimestamp";
CREATE TRIGGER "Expenses_CreationTimestamp" AFTER INSERT ON "Expenses" FOR EACH ROW
BEGIN
    UPDATE "Expenses" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Expenses_ModificationTimestamp" AFTER UPDATE ON "Expenses" FOR EACH ROW
BEGIN
    UPDATE "Expenses" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "ef_temp_Firms" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Firms" PRIMARY KEY AUTOINCREMENT,
    "Address1" TEXT NULL,
    "Address2" TEXT NULL,
    "City" TEXT NULL,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "Email" TEXT NULL,
    "Fax" TEXT NULL,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "Name" TEXT NULL,
    "Phone" TEXT NULL,
    "State" TEXT NULL,
    "Zip" TEXT NULL
);
INSERT INTO "ef_temp_Firms" ("Id", "Address1", "Address2", "City", "CreationTimestamp", "Email", "Fax", "ModificationTimestamp", "Name", "Phone", "State", "Zip")
SELECT "Id", "Address1", "Address2", "City", "CreationTimestamp", "Email", "Fax", "ModificationTimestamp", "Name", "Phone", "State", "Zip"
FROM "Firms";
DROP TABLE "Firms";
ALTER TABLE "ef_temp_Firms" RENAME TO "Firms";
CREATE UNIQUE INDEX "IX_Firms_Name" ON "Firms" ("Name");
DROP TRIGGER IF EXISTS "Firms_CreationTimestamp";
DROP TRIGGER IF EXISTS "Firms_ModificationTimestamp";
CREATE TRIGGER "Firms_CreationTimestamp" AFTER INSERT ON "Firms" FOR EACH ROW
BEGIN
    UPDATE "Firms" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Firms_ModificationTimestamp" AFTER UPDATE ON "Firms" FOR EACH ROW
BEGIN
    UPDATE "Firms" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "ef_temp_HearingTypes" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_HearingTypes" PRIMARY KEY AUTOINCREMENT,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "Hearing" TEXT NULL,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP
);
INSERT INTO "ef_temp_HearingTypes" ("Id", "CreationTimestamp", "Hearing", "ModificationTimestamp")
SELECT "Id", "CreationTimestamp", "Hearing", "ModificationTimestamp"
FROM "HearingTypes";
DROP TABLE "HearingTypes";
ALTER TABLE "ef_temp_HearingTypes" RENAME TO "HearingTypes";
CREATE UNIQUE INDEX "IX_HearingTypes_Hearing" ON "HearingTypes" ("Hearing");
DROP TRIGGER IF EXISTS "HearingTypes_CreationTimestamp";
DROP TRIGGER IF EXISTS "HearingTypes_ModificationTimestamp";
CREATE TRIGGER "HearingTypes_CreationTimestamp" AFTER INSERT ON "HearingTypes" FOR EACH ROW
BEGIN
    UPDATE "HearingTypes" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "HearingTypes_ModificationTimestamp" AFTER UPDATE ON "HearingTypes" FOR EACH ROW
BEGIN
    UPDATE "HearingTypes" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "ef_temp_Invoices" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Invoices" PRIMARY KEY AUTOINCREMENT,
    "ClientId" INTEGER NULL,
    "AppealCaseNo" TEXT NULL,
    "AppealDueDate" TEXT NULL,
    "ApplicableType" INTEGER NOT NULL,
    "AttorneyDefender" INTEGER NOT NULL,
    "CaseNo" TEXT NULL,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "CriminalCivil" INTEGER NOT NULL,
    "DCNClassification" TEXT NULL,
    "Defendant" TEXT NULL,
    "DeliveryDate" TEXT NULL,
    "Discriminator" TEXT NOT NULL,
    "EntryDate" TEXT NOT NULL,
    "Forgiven" INTEGER NOT NULL,
    "InvoiceNo" INTEGER NOT NULL,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "OrderDate" TEXT NOT NULL,
    "PaidDate" TEXT NULL,
    "Plaintiff" TEXT NULL,
    "TotalPaid" TEXT NOT NULL,
    "TranscriptDescription" TEXT NULL,
    "InvoiceClient_Address1" TEXT NULL,
    "InvoiceClient_Address2" TEXT NULL,
    "InvoiceClient_City" TEXT NULL,
    "InvoiceClient_Email" TEXT NULL,
    "InvoiceClient_Fax" TEXT NULL,
    "InvoiceClient_FirmName" TEXT NULL,
    "InvoiceClient_Name" TEXT NULL,
    "InvoiceClient_Phone" TEXT NULL,
    "InvoiceClient_State" TEXT NULL,
    "InvoiceClient_Zip" TEXT NULL,
    "ApportionedWith" TEXT NULL,
    "Apportionment" TEXT NULL,
    "CommercialDuplication" INTEGER NULL,
    "DefendantArgument" INTEGER NULL,
    "DefendantOpeningStatements" INTEGER NULL,
    "DeliveryType" INTEGER NULL,
    "DistrictCode" TEXT NULL,
    "FirstEnd" INTEGER NULL,
    "FirstPrice" TEXT NULL,
    "FirstStart" INTEGER NULL,
    "JuryInstructions" INTEGER NULL,
    "MagistrateCaseNo" TEXT NULL,
    "MiscCharges" TEXT NULL,
    "MiscDescription" TEXT NULL,
    "OffensesCharged" TEXT NULL,
    "OriginalEnd" INTEGER NULL,
    "OriginalPrice" TEXT NULL,
    "OriginalStart" INTEGER NULL,
    "OtherCaseNo" TEXT NULL,
    "PaymentCategory" INTEGER NULL,
    "PersonRepresented" TEXT NULL,
    "ProsecutionArgument" INTEGER NULL,
    "ProsecutionOpeningStatements" INTEGER NULL,
    "ProsecutionRebuttalArguments" INTEGER NULL,
    "ProvidedType" INTEGER NULL,
    "RepresentationType" INTEGER NULL,
    "RepresenteeType" INTEGER NULL,
    "SecondEnd" INTEGER NULL,
    "SecondPrice" TEXT NULL,
    "SecondStart" INTEGER NULL,
    "TranscriptUsedDescription" TEXT NULL,
    "VoirDire" INTEGER NULL,
    "LateDiscount" TEXT NULL,
    "AdditionalTax" TEXT NULL,
    "Deposit" TEXT NULL,
    "DepositCheckNo" TEXT NULL,
    "DepositDate" TEXT NULL,
    "GovernmentPrivate" INTEGER NULL,
    "InRe" INTEGER NULL,
    "InReText" TEXT NULL,
    "PaidByCheckNo" TEXT NULL,
    "Refund" TEXT NULL,
    "RefundCheckNo" TEXT NULL,
    "RefundDate" TEXT NULL,
    "TaxRate" TEXT NULL,
    CONSTRAINT "FK_Invoices_Clients_ClientId" FOREIGN KEY ("ClientId") REFERENCES "Clients" ("Id") ON DELETE SET NULL
);
INSERT INTO "ef_temp_Invoices" ("Id", "ClientId", "AppealCaseNo", "AppealDueDate", "ApplicableType", "AttorneyDefender", "CaseNo", "CreationTimestamp", "CriminalCivil", "DCNClassification", "Defendant", "DeliveryDate", "Discriminator", "EntryDate", "Forgiven", "InvoiceNo", "ModificationTimestamp", "OrderDate", "PaidDate", "Plaintiff", "TotalPaid", "TranscriptDescription", "InvoiceClient_Address1", "InvoiceClient_Address2", "InvoiceClient_City", "InvoiceClient_Email", "InvoiceClient_Fax", "InvoiceClient_FirmName", "InvoiceClient_Name", "InvoiceClient_Phone", "InvoiceClient_State", "InvoiceClient_Zip", "ApportionedWith", "Apportionment", "CommercialDuplication", "DefendantArgument", "DefendantOpeningStatements", "DeliveryType", "DistrictCode", "FirstEnd", "FirstPrice", "FirstStart", "JuryInstructions", "MagistrateCaseNo", "MiscCharges", "MiscDescription", "OffensesCharged", "OriginalEnd", "OriginalPrice", "OriginalStart", "OtherCaseNo", "PaymentCategory", "PersonRepresented", "ProsecutionArgument", "ProsecutionOpeningStatements", "ProsecutionRebuttalArguments", "ProvidedType", "RepresentationType", "RepresenteeType", "SecondEnd", "SecondPrice", "SecondStart", "TranscriptUsedDescription", "VoirDire", "LateDiscount", "AdditionalTax", "Deposit", "DepositCheckNo", "DepositDate", "GovernmentPrivate", "InRe", "InReText", "PaidByCheckNo", "Refund", "RefundCheckNo", "RefundDate", "TaxRate")
SELECT "Id", "ClientId", "AppealCaseNo", "AppealDueDate", "ApplicableType", "AttorneyDefender", "CaseNo", "CreationTimestamp", "CriminalCivil", "DCNClassification", "Defendant", "DeliveryDate", "Discriminator", "EntryDate", "Forgiven", "InvoiceNo", "ModificationTimestamp", "OrderDate", "PaidDate", "Plaintiff", "TotalPaid", "TranscriptDescription", "InvoiceClient_Address1", "InvoiceClient_Address2", "InvoiceClient_City", "InvoiceClient_Email", "InvoiceClient_Fax", "InvoiceClient_FirmName", "InvoiceClient_Name", "InvoiceClient_Phone", "InvoiceClient_State", "InvoiceClient_Zip", "ApportionedWith", "Apportionment", "CommercialDuplication", "DefendantArgument", "DefendantOpeningStatements", "DeliveryType", "DistrictCode", "FirstEnd", "FirstPrice", "FirstStart", "JuryInstructions", "MagistrateCaseNo", "MiscCharges", "MiscDescription", "OffensesCharged", "OriginalEnd", "OriginalPrice", "OriginalStart", "OtherCaseNo", "PaymentCategory", "PersonRepresented", "ProsecutionArgument", "ProsecutionOpeningStatements", "ProsecutionRebuttalArguments", "ProvidedType", "RepresentationType", "RepresenteeType", "SecondEnd", "SecondPrice", "SecondStart", "TranscriptUsedDescription", "VoirDire", "LateDiscount", "AdditionalTax", "Deposit", "DepositCheckNo", "DepositDate", "GovernmentPrivate", "InRe", "InReText", "PaidByCheckNo", "Refund", "RefundCheckNo", "RefundDate", "TaxRate"
FROM "Invoices";
DROP TABLE "Invoices";
ALTER TABLE "ef_temp_Invoices" RENAME TO "Invoices";
CREATE INDEX "IX_Invoices_ClientId" ON "Invoices" ("ClientId");
CREATE UNIQUE INDEX "IX_Invoices_InvoiceNo" ON "Invoices" ("InvoiceNo");
DROP TRIGGER IF EXISTS "Invoices_CreationTimestamp";
DROP TRIGGER IF EXISTS "Invoices_ModificationTimestamp";
CREATE TRIGGER "Invoices_CreationTimestamp" AFTER INSERT ON "Invoices" FOR EACH ROW
BEGIN
    UPDATE "Invoices" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Invoices_ModificationTimestamp" AFTER UPDATE ON "Invoices" FOR EACH ROW
BEGIN
    UPDATE "Invoices" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "ef_temp_Judges" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Judges" PRIMARY KEY AUTOINCREMENT,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "Initials" TEXT NULL,
    "JudgeKind" INTEGER NOT NULL,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP
);
INSERT INTO "ef_temp_Judges" ("Id", "CreationTimestamp", "Initials", "ModificationTimestamp")
SELECT "Id", "CreationTimestamp", "Initials", "ModificationTimestamp"
FROM "Judges";
DROP TABLE "Judges";
ALTER TABLE "ef_temp_Judges" RENAME TO "Judges";
CREATE UNIQUE INDEX "IX_Judges_Initials" ON "Judges" ("Initials");
DROP TRIGGER IF EXISTS "Judges_CreationTimestamp";
DROP TRIGGER IF EXISTS "Judges_ModificationTimestamp";
CREATE TRIGGER "Judges_CreationTimestamp" AFTER INSERT ON "Judges" FOR EACH ROW
BEGIN
    UPDATE "Judges" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Judges_ModificationTimestamp" AFTER UPDATE ON "Judges" FOR EACH ROW
BEGIN
    UPDATE "Judges" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "ef_temp_Payees" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Payees" PRIMARY KEY AUTOINCREMENT,
    "AccountNo" TEXT NULL,
    "Address1" TEXT NULL,
    "Address2" TEXT NULL,
    "City" TEXT NULL,
    "ContactPerson" TEXT NULL,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "Email" TEXT NULL,
    "ExpenseCategory" INTEGER NOT NULL,
    "Fax" TEXT NULL,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "Name" TEXT NULL,
    "Phone" TEXT NULL,
    "State" TEXT NULL,
    "TollFree" TEXT NULL,
    "Website" TEXT NULL,
    "Zip" TEXT NULL
);
INSERT INTO "ef_temp_Payees" ("Id", "AccountNo", "Address1", "Address2", "City", "ContactPerson", "CreationTimestamp", "Email", "ExpenseCategory", "Fax", "ModificationTimestamp", "Name", "Phone", "State", "TollFree", "Website", "Zip")
SELECT "Id", "AccountNo", "Address1", "Address2", "City", "ContactPerson", "CreationTimestamp", "Email", "ExpenseCategory", "Fax", "ModificationTimestamp", "Name", "Phone", "State", "TollFree", "Website", "Zip"
FROM "Payees";
DROP TABLE "Payees";
ALTER TABLE "ef_temp_Payees" RENAME TO "Payees";
DROP TRIGGER IF EXISTS "Payees_CreationTimestamp";
DROP TRIGGER IF EXISTS "Payees_ModificationTimestamp";
CREATE TRIGGER "Payees_CreationTimestamp" AFTER INSERT ON "Payees" FOR EACH ROW
BEGIN
    UPDATE "Payees" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Payees_ModificationTimestamp" AFTER UPDATE ON "Payees" FOR EACH ROW
BEGIN
    UPDATE "Payees" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "ef_temp_TranscriptRates" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_TranscriptRates" PRIMARY KEY AUTOINCREMENT,
    "BeginningDate" TEXT NOT NULL,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "GovernmentCivil_DailyRate_Copy1" TEXT NULL,
    "GovernmentCivil_DailyRate_Copy2" TEXT NULL,
    "GovernmentCivil_DailyRate_Original" TEXT NULL,
    "GovernmentCivil_Day14Rate_Copy1" TEXT NULL,
    "GovernmentCivil_Day14Rate_Copy2" TEXT NULL,
    "GovernmentCivil_Day14Rate_Original" TEXT NULL,
    "GovernmentCivil_Day3Rate_Copy1" TEXT NULL,
    "GovernmentCivil_Day3Rate_Copy2" TEXT NULL,
    "GovernmentCivil_Day3Rate_Original" TEXT NULL,
    "GovernmentCivil_ExpeditedRate_Copy1" TEXT NULL,
    "GovernmentCivil_ExpeditedRate_Copy2" TEXT NULL,
    "GovernmentCivil_ExpeditedRate_Original" TEXT NULL,
    "GovernmentCivil_HourlyRate_Copy1" TEXT NULL,
    "GovernmentCivil_HourlyRate_Copy2" TEXT NULL,
    "GovernmentCivil_HourlyRate_Original" TEXT NULL,
    "GovernmentCivil_OrdinaryRate_Copy1" TEXT NULL,
    "GovernmentCivil_OrdinaryRate_Copy2" TEXT NULL,
    "GovernmentCivil_OrdinaryRate_Original" TEXT NULL,
    "GovernmentCivil_RealtimeRate_Copy1" TEXT NULL,
    "GovernmentCivil_RealtimeRate_Copy2" TEXT NULL,
    "GovernmentCivil_RealtimeRate_Original" TEXT NULL,
    "GovernmentCriminal_DailyRate_Copy1" TEXT NULL,
    "GovernmentCriminal_DailyRate_Copy2" TEXT NULL,
    "GovernmentCriminal_DailyRate_Original" TEXT NULL,
    "GovernmentCriminal_Day14Rate_Copy1" TEXT NULL,
    "GovernmentCriminal_Day14Rate_Copy2" TEXT NULL,
    "GovernmentCriminal_Day14Rate_Original" TEXT NULL,
    "GovernmentCriminal_Day3Rate_Copy1" TEXT NULL,
    "GovernmentCriminal_Day3Rate_Copy2" TEXT NULL,
    "GovernmentCriminal_Day3Rate_Original" TEXT NULL,
    "GovernmentCriminal_ExpeditedRate_Copy1" TEXT NULL,
    "GovernmentCriminal_ExpeditedRate_Copy2" TEXT NULL,
    "GovernmentCriminal_ExpeditedRate_Original" TEXT NULL,
    "GovernmentCriminal_HourlyRate_Copy1" TEXT NULL,
    "GovernmentCriminal_HourlyRate_Copy2" TEXT NULL,
    "GovernmentCriminal_HourlyRate_Original" TEXT NULL,
    "GovernmentCriminal_OrdinaryRate_Copy1" TEXT NULL,
    "GovernmentCriminal_OrdinaryRate_Copy2" TEXT NULL,
    "GovernmentCriminal_OrdinaryRate_Original" TEXT NULL,
    "GovernmentCriminal_RealtimeRate_Copy1" TEXT NULL,
    "GovernmentCriminal_RealtimeRate_Copy2" TEXT NULL,
    "GovernmentCriminal_RealtimeRate_Original" TEXT NULL,
    "PrivateCivil_DailyRate_Copy1" TEXT NULL,
    "PrivateCivil_DailyRate_Copy2" TEXT NULL,
    "PrivateCivil_DailyRate_Original" TEXT NULL,
    "PrivateCivil_Day14Rate_Copy1" TEXT NULL,
    "PrivateCivil_Day14Rate_Copy2" TEXT NULL,
    "PrivateCivil_Day14Rate_Original" TEXT NULL,
    "PrivateCivil_Day3Rate_Copy1" TEXT NULL,
    "PrivateCivil_Day3Rate_Copy2" TEXT NULL,
    "PrivateCivil_Day3Rate_Original" TEXT NULL,
    "PrivateCivil_ExpeditedRate_Copy1" TEXT NULL,
    "PrivateCivil_ExpeditedRate_Copy2" TEXT NULL,
    "PrivateCivil_ExpeditedRate_Original" TEXT NULL,
    "PrivateCivil_HourlyRate_Copy1" TEXT NULL,
    "PrivateCivil_HourlyRate_Copy2" TEXT NULL,
    "PrivateCivil_HourlyRate_Original" TEXT NULL,
    "PrivateCivil_OrdinaryRate_Copy1" TEXT NULL,
    "PrivateCivil_OrdinaryRate_Copy2" TEXT NULL,
    "PrivateCivil_OrdinaryRate_Original" TEXT NULL,
    "PrivateCivil_RealtimeRate_Copy1" TEXT NULL,
    "PrivateCivil_RealtimeRate_Copy2" TEXT NULL,
    "PrivateCivil_RealtimeRate_Original" TEXT NULL,
    "PrivateCriminal_DailyRate_Copy1" TEXT NULL,
    "PrivateCriminal_DailyRate_Copy2" TEXT NULL,
    "PrivateCriminal_DailyRate_Original" TEXT NULL,
    "PrivateCriminal_Day14Rate_Copy1" TEXT NULL,
    "PrivateCriminal_Day14Rate_Copy2" TEXT NULL,
    "PrivateCriminal_Day14Rate_Original" TEXT NULL,
    "PrivateCriminal_Day3Rate_Copy1" TEXT NULL,
    "PrivateCriminal_Day3Rate_Copy2" TEXT NULL,
    "PrivateCriminal_Day3Rate_Original" TEXT NULL,
    "PrivateCriminal_ExpeditedRate_Copy1" TEXT NULL,
    "PrivateCriminal_ExpeditedRate_Copy2" TEXT NULL,
    "PrivateCriminal_ExpeditedRate_Original" TEXT NULL,
    "PrivateCriminal_HourlyRate_Copy1" TEXT NULL,
    "PrivateCriminal_HourlyRate_Copy2" TEXT NULL,
    "PrivateCriminal_HourlyRate_Original" TEXT NULL,
    "PrivateCriminal_OrdinaryRate_Copy1" TEXT NULL,
    "PrivateCriminal_OrdinaryRate_Copy2" TEXT NULL,
    "PrivateCriminal_OrdinaryRate_Original" TEXT NULL,
    "PrivateCriminal_RealtimeRate_Copy1" TEXT NULL,
    "PrivateCriminal_RealtimeRate_Copy2" TEXT NULL,
    "PrivateCriminal_RealtimeRate_Original" TEXT NULL
);
INSERT INTO "ef_temp_TranscriptRates" ("Id", "BeginningDate", "CreationTimestamp", "ModificationTimestamp", "GovernmentCivil_DailyRate_Copy1", "GovernmentCivil_DailyRate_Copy2", "GovernmentCivil_DailyRate_Original", "GovernmentCivil_Day14Rate_Copy1", "GovernmentCivil_Day14Rate_Copy2", "GovernmentCivil_Day14Rate_Original", "GovernmentCivil_Day3Rate_Copy1", "GovernmentCivil_Day3Rate_Copy2", "GovernmentCivil_Day3Rate_Original", "GovernmentCivil_ExpeditedRate_Copy1", "GovernmentCivil_ExpeditedRate_Copy2", "GovernmentCivil_ExpeditedRate_Original", "GovernmentCivil_HourlyRate_Copy1", "GovernmentCivil_HourlyRate_Copy2", "GovernmentCivil_HourlyRate_Original", "GovernmentCivil_OrdinaryRate_Copy1", "GovernmentCivil_OrdinaryRate_Copy2", "GovernmentCivil_OrdinaryRate_Original", "GovernmentCivil_RealtimeRate_Copy1", "GovernmentCivil_RealtimeRate_Copy2", "GovernmentCivil_RealtimeRate_Original", "GovernmentCriminal_DailyRate_Copy1", "GovernmentCriminal_DailyRate_Copy2", "GovernmentCriminal_DailyRate_Original", "GovernmentCriminal_Day14Rate_Copy1", "GovernmentCriminal_Day14Rate_Copy2", "GovernmentCriminal_Day14Rate_Original", "GovernmentCriminal_Day3Rate_Copy1", "GovernmentCriminal_Day3Rate_Copy2", "GovernmentCriminal_Day3Rate_Original", "GovernmentCriminal_ExpeditedRate_Copy1", "GovernmentCriminal_ExpeditedRate_Copy2", "GovernmentCriminal_ExpeditedRate_Original", "GovernmentCriminal_HourlyRate_Copy1", "GovernmentCriminal_HourlyRate_Copy2", "GovernmentCriminal_HourlyRate_Original", "GovernmentCriminal_OrdinaryRate_Copy1", "GovernmentCriminal_OrdinaryRate_Copy2", "GovernmentCriminal_OrdinaryRate_Original", "GovernmentCriminal_RealtimeRate_Copy1", "GovernmentCriminal_RealtimeRate_Copy2", "GovernmentCriminal_RealtimeRate_Original", "PrivateCivil_DailyRate_Copy1", "PrivateCivil_DailyRate_Copy2", "PrivateCivil_DailyRate_Original", "PrivateCivil_Day14Rate_Copy1", "PrivateCivil_Day14Rate_Copy2", "PrivateCivil_Day14Rate_Original", "PrivateCivil_Day3Rate_Copy1", "PrivateCivil_Day3Rate_Copy2", "PrivateCivil_Day3Rate_Original", "PrivateCivil_ExpeditedRate_Copy1", "PrivateCivil_ExpeditedRate_Copy2", "PrivateCivil_ExpeditedRate_Original", "PrivateCivil_HourlyRate_Copy1", "PrivateCivil_HourlyRate_Copy2", "PrivateCivil_HourlyRate_Original", "PrivateCivil_OrdinaryRate_Copy1", "PrivateCivil_OrdinaryRate_Copy2", "PrivateCivil_OrdinaryRate_Original", "PrivateCivil_RealtimeRate_Copy1", "PrivateCivil_RealtimeRate_Copy2", "PrivateCivil_RealtimeRate_Original", "PrivateCriminal_DailyRate_Copy1", "PrivateCriminal_DailyRate_Copy2", "PrivateCriminal_DailyRate_Original", "PrivateCriminal_Day14Rate_Copy1", "PrivateCriminal_Day14Rate_Copy2", "PrivateCriminal_Day14Rate_Original", "PrivateCriminal_Day3Rate_Copy1", "PrivateCriminal_Day3Rate_Copy2", "PrivateCriminal_Day3Rate_Original", "PrivateCriminal_ExpeditedRate_Copy1", "PrivateCriminal_ExpeditedRate_Copy2", "PrivateCriminal_ExpeditedRate_Original", "PrivateCriminal_HourlyRate_Copy1", "PrivateCriminal_HourlyRate_Copy2", "PrivateCriminal_HourlyRate_Original", "PrivateCriminal_OrdinaryRate_Copy1", "PrivateCriminal_OrdinaryRate_Copy2", "PrivateCriminal_OrdinaryRate_Original", "PrivateCriminal_RealtimeRate_Copy1", "PrivateCriminal_RealtimeRate_Copy2", "PrivateCriminal_RealtimeRate_Original")
SELECT "Id", "BeginningDate", "CreationTimestamp", "ModificationTimestamp", "GovernmentCivil_DailyRate_Copy1", "GovernmentCivil_DailyRate_Copy2", "GovernmentCivil_DailyRate_Original", "GovernmentCivil_Day14Rate_Copy1", "GovernmentCivil_Day14Rate_Copy2", "GovernmentCivil_Day14Rate_Original", "GovernmentCivil_Day3Rate_Copy1", "GovernmentCivil_Day3Rate_Copy2", "GovernmentCivil_Day3Rate_Original", "GovernmentCivil_ExpeditedRate_Copy1", "GovernmentCivil_ExpeditedRate_Copy2", "GovernmentCivil_ExpeditedRate_Original", "GovernmentCivil_HourlyRate_Copy1", "GovernmentCivil_HourlyRate_Copy2", "GovernmentCivil_HourlyRate_Original", "GovernmentCivil_OrdinaryRate_Copy1", "GovernmentCivil_OrdinaryRate_Copy2", "GovernmentCivil_OrdinaryRate_Original", "GovernmentCivil_RealtimeRate_Copy1", "GovernmentCivil_RealtimeRate_Copy2", "GovernmentCivil_RealtimeRate_Original", "GovernmentCriminal_DailyRate_Copy1", "GovernmentCriminal_DailyRate_Copy2", "GovernmentCriminal_DailyRate_Original", "GovernmentCriminal_Day14Rate_Copy1", "GovernmentCriminal_Day14Rate_Copy2", "GovernmentCriminal_Day14Rate_Original", "GovernmentCriminal_Day3Rate_Copy1", "GovernmentCriminal_Day3Rate_Copy2", "GovernmentCriminal_Day3Rate_Original", "GovernmentCriminal_ExpeditedRate_Copy1", "GovernmentCriminal_ExpeditedRate_Copy2", "GovernmentCriminal_ExpeditedRate_Original", "GovernmentCriminal_HourlyRate_Copy1", "GovernmentCriminal_HourlyRate_Copy2", "GovernmentCriminal_HourlyRate_Original", "GovernmentCriminal_OrdinaryRate_Copy1", "GovernmentCriminal_OrdinaryRate_Copy2", "GovernmentCriminal_OrdinaryRate_Original", "GovernmentCriminal_RealtimeRate_Copy1", "GovernmentCriminal_RealtimeRate_Copy2", "GovernmentCriminal_RealtimeRate_Original", "PrivateCivil_DailyRate_Copy1", "PrivateCivil_DailyRate_Copy2", "PrivateCivil_DailyRate_Original", "PrivateCivil_Day14Rate_Copy1", "PrivateCivil_Day14Rate_Copy2", "PrivateCivil_Day14Rate_Original", "PrivateCivil_Day3Rate_Copy1", "PrivateCivil_Day3Rate_Copy2", "PrivateCivil_Day3Rate_Original", "PrivateCivil_ExpeditedRate_Copy1", "PrivateCivil_ExpeditedRate_Copy2", "PrivateCivil_ExpeditedRate_Original", "PrivateCivil_HourlyRate_Copy1", "PrivateCivil_HourlyRate_Copy2", "PrivateCivil_HourlyRate_Original", "PrivateCivil_OrdinaryRate_Copy1", "PrivateCivil_OrdinaryRate_Copy2", "PrivateCivil_OrdinaryRate_Original", "PrivateCivil_RealtimeRate_Copy1", "PrivateCivil_RealtimeRate_Copy2", "PrivateCivil_RealtimeRate_Original", "PrivateCriminal_DailyRate_Copy1", "PrivateCriminal_DailyRate_Copy2", "PrivateCriminal_DailyRate_Original", "PrivateCriminal_Day14Rate_Copy1", "PrivateCriminal_Day14Rate_Copy2", "PrivateCriminal_Day14Rate_Original", "PrivateCriminal_Day3Rate_Copy1", "PrivateCriminal_Day3Rate_Copy2", "PrivateCriminal_Day3Rate_Original", "PrivateCriminal_ExpeditedRate_Copy1", "PrivateCriminal_ExpeditedRate_Copy2", "PrivateCriminal_ExpeditedRate_Original", "PrivateCriminal_HourlyRate_Copy1", "PrivateCriminal_HourlyRate_Copy2", "PrivateCriminal_HourlyRate_Original", "PrivateCriminal_OrdinaryRate_Copy1", "PrivateCriminal_OrdinaryRate_Copy2", "PrivateCriminal_OrdinaryRate_Original", "PrivateCriminal_RealtimeRate_Copy1", "PrivateCriminal_RealtimeRate_Copy2", "PrivateCriminal_RealtimeRate_Original"
FROM "TranscriptRates";
DROP TABLE "TranscriptRates";
ALTER TABLE "ef_temp_TranscriptRates" RENAME TO "TranscriptRates";
CREATE UNIQUE INDEX "IX_TranscriptRates_BeginningDate" ON "TranscriptRates" ("BeginningDate");
DROP TRIGGER IF EXISTS "TranscriptRates_CreationTimestamp";
DROP TRIGGER IF EXISTS "TranscriptRates_ModificationTimestamp";
CREATE TRIGGER "TranscriptRates_CreationTimestamp" AFTER INSERT ON "TranscriptRates" FOR EACH ROW
BEGIN
    UPDATE "TranscriptRates" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "TranscriptRates_ModificationTimestamp" AFTER UPDATE ON "TranscriptRates" FOR EACH ROW
BEGIN
    UPDATE "TranscriptRates" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

CREATE TABLE "RoamingConfiguration" (
    "Key" TEXT NOT NULL CONSTRAINT "PK_RoamingConfiguration" PRIMARY KEY,
    "CreationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "ModificationTimestamp" TEXT NOT NULL DEFAULT CURRENT_TIMESTAMP,
    "Value" TEXT NULL
);
CREATE TRIGGER "RoamingConfiguration_CreationTimestamp" AFTER INSERT ON "RoamingConfiguration" FOR EACH ROW
BEGIN
    UPDATE "RoamingConfiguration" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "RoamingConfiguration_ModificationTimestamp" AFTER UPDATE ON "RoamingConfiguration" FOR EACH ROW
BEGIN
    UPDATE "RoamingConfiguration" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;

DROP TABLE "TimeAttendances_Legacy";
PRAGMA foreign_keys = 1;
