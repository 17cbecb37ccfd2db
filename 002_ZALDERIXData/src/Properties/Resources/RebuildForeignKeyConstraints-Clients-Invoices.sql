-- Rebuilds Clients and Invoices so that removing a firm or client clears the link instead of failing.
PRAGMA foreign_keys = 0;

CREATE TABLE "ef_temp_Clients" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Clients" PRIMARY KEY AUTOINCREMENT,
    "FirmId" INTEGER NULL,
    "AsstEmail" TEXT NULL,
    "AsstName" TEXT NULL,
    "AsstPhone" TEXT NULL,
    "ClarionId" INTEGER NULL,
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
INSERT INTO "ef_temp_Clients" ("Id", "FirmId", "AsstEmail", "AsstName", "AsstPhone", "ClarionId", "CreationTimestamp", "FirstName", "LastName", "MiddleInitial", "ModificationTimestamp", "PrivateEmail", "PrivateFax", "PrivatePhone")
SELECT "Id", "FirmId", "AsstEmail", "AsstName", "AsstPhone", "ClarionId", "CreationTimestamp", "FirstName", "LastName", "MiddleInitial", "ModificationTimestamp", "PrivateEmail", "PrivateFax", "PrivatePhone"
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

CREATE TABLE "ef_temp_Invoices" (
    "Id" INTEGER NOT NULL CONSTRAINT "PK_Invoices" PRIMARY KEY AUTOINCREMENT,
    "ClientId" INTEGER NULL,
    "AppealCaseNo" TEXT NULL,
    "AppealDueDate" TEXT NULL,
    "ApplicableType" INTEGER NOT NULL,
    "AttorneyDefender" INTEGER NOT NULL,
    "CaseNo" TEXT NULL,
    "ClarionId" INTEGER NULL,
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
    "PagePriceGroupId" INTEGER NULL,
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
INSERT INTO "ef_temp_Invoices" ("Id", "ClientId", "AppealCaseNo", "AppealDueDate", "ApplicableType", "AttorneyDefender", "CaseNo", "ClarionId", "CreationTimestamp", "CriminalCivil", "DCNClassification", "Defendant", "DeliveryDate", "Discriminator", "EntryDate", "Forgiven", "InvoiceNo", "ModificationTimestamp", "OrderDate", "PaidDate", "Plaintiff", "TotalPaid", "TranscriptDescription", "InvoiceClient_Address1", "InvoiceClient_Address2", "InvoiceClient_City", "InvoiceClient_Email", "InvoiceClient_Fax", "InvoiceClient_FirmName", "InvoiceClient_Name", "InvoiceClient_Phone", "InvoiceClient_State", "InvoiceClient_Zip", "ApportionedWith", "Apportionment", "CommercialDuplication", "DefendantArgument", "DefendantOpeningStatements", "DeliveryType", "DistrictCode", "FirstEnd", "FirstPrice", "FirstStart", "JuryInstructions", "MagistrateCaseNo", "MiscCharges", "MiscDescription", "OffensesCharged", "OriginalEnd", "OriginalPrice", "OriginalStart", "OtherCaseNo", "PaymentCategory", "PersonRepresented", "ProsecutionArgument", "ProsecutionOpeningStatements", "ProsecutionRebuttalArguments", "ProvidedType", "RepresentationType", "RepresenteeType", "SecondEnd", "SecondPrice", "SecondStart", "TranscriptUsedDescription", "VoirDire", "LateDiscount", "PagePriceGroupId", "AdditionalTax", "Deposit", "DepositCheckNo", "DepositDate", "GovernmentPrivate", "InRe", "InReText", "PaidByCheckNo", "Refund", "RefundCheckNo", "RefundDate", "TaxRate")
SELECT "Id", "ClientId", "AppealCaseNo", "AppealDueDate", "ApplicableType", "AttorneyDefender", "CaseNo", "ClarionId", "CreationTimestamp", "CriminalCivil", "DCNClassification", "Defendant", "DeliveryDate", "Discriminator", "EntryDate", "Forgiven", "InvoiceNo", "ModificationTimestamp", "OrderDate", "PaidDate", "Plaintiff", "TotalPaid", "TranscriptDescription", "InvoiceClient_Address1", "InvoiceClient_Address2", "InvoiceClient_City", "InvoiceClient_Email", "InvoiceClient_Fax", "InvoiceClient_FirmName", "InvoiceClient_Name", "InvoiceClient_Phone", "InvoiceClient_State", "InvoiceClient_Zip", "ApportionedWith", "Apportionment", "CommercialDuplication", "DefendantArgument", "DefendantOpeningStatements", "DeliveryType", "DistrictCode", "FirstEnd", "FirstPrice", "FirstStart", "JuryInstructions", "MagistrateCaseNo", "MiscCharges", "MiscDescription", "OffensesCharged", "OriginalEnd", "OriginalPrice", "OriginalStart", "OtherCaseNo", "PaymentCategory", "PersonRepresented", "ProsecutionArgument", "ProsecutionOpeningStatements", "ProsecutionRebuttalArguments", "ProvidedType", "RepresentationType", "RepresenteeType", "SecondEnd", "SecondPrice", "SecondStart", "TranscriptUsedDescription", "VoirDire", "LateDiscount", "PagePriceGroupId", "AdditionalTax", "Deposit", "DepositCheckNo", "DepositDate", "GovernmentPrivate", "InRe", "InReText", "PaidByCheckNo", "Refund", "RefundCheckNo", "RefundDate", "TaxRate"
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

PRAGMA foreign_keys = 1;
