-- Timestamp triggers: a new row gets its creation and modification time, a changed row its modification time (UTC, "yyyy-MM-dd HH:mm:ss").
CREATE TRIGGER "Cities_CreationTimestamp" AFTER INSERT ON "Cities" FOR EACH ROW
BEGIN
    UPDATE "Cities" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Cities_ModificationTimestamp" AFTER UPDATE ON "Cities" FOR EACH ROW
BEGIN
    UPDATE "Cities" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "DepreciationItems_CreationTimestamp" AFTER INSERT ON "DepreciationItems" FOR EACH ROW
BEGIN
    UPDATE "DepreciationItems" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "DepreciationItems_ModificationTimestamp" AFTER UPDATE ON "DepreciationItems" FOR EACH ROW
BEGIN
    UPDATE "DepreciationItems" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Firms_CreationTimestamp" AFTER INSERT ON "Firms" FOR EACH ROW
BEGIN
    UPDATE "Firms" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Firms_ModificationTimestamp" AFTER UPDATE ON "Firms" FOR EACH ROW
BEGIN
    UPDATE "Firms" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "HearingTypes_CreationTimestamp" AFTER INSERT ON "HearingTypes" FOR EACH ROW
BEGIN
    UPDATE "HearingTypes" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "HearingTypes_ModificationTimestamp" AFTER UPDATE ON "HearingTypes" FOR EACH ROW
BEGIN
    UPDATE "HearingTypes" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "ImportHistory_CreationTimestamp" AFTER INSERT ON "ImportHistory" FOR EACH ROW
BEGIN
    UPDATE "ImportHistory" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "ImportHistory_ModificationTimestamp" AFTER UPDATE ON "ImportHistory" FOR EACH ROW
BEGIN
    UPDATE "ImportHistory" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Judges_CreationTimestamp" AFTER INSERT ON "Judges" FOR EACH ROW
BEGIN
    UPDATE "Judges" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Judges_ModificationTimestamp" AFTER UPDATE ON "Judges" FOR EACH ROW
BEGIN
    UPDATE "Judges" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Payees_CreationTimestamp" AFTER INSERT ON "Payees" FOR EACH ROW
BEGIN
    UPDATE "Payees" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Payees_ModificationTimestamp" AFTER UPDATE ON "Payees" FOR EACH ROW
BEGIN
    UPDATE "Payees" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "TimeAttendances_CreationTimestamp" AFTER INSERT ON "TimeAttendances" FOR EACH ROW
BEGIN
    UPDATE "TimeAttendances" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "TimeAttendances_ModificationTimestamp" AFTER UPDATE ON "TimeAttendances" FOR EACH ROW
BEGIN
    UPDATE "TimeAttendances" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "TranscriptRates_CreationTimestamp" AFTER INSERT ON "TranscriptRates" FOR EACH ROW
BEGIN
    UPDATE "TranscriptRates" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "TranscriptRates_ModificationTimestamp" AFTER UPDATE ON "TranscriptRates" FOR EACH ROW
BEGIN
    UPDATE "TranscriptRates" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Clients_CreationTimestamp" AFTER INSERT ON "Clients" FOR EACH ROW
BEGIN
    UPDATE "Clients" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Clients_ModificationTimestamp" AFTER UPDATE ON "Clients" FOR EACH ROW
BEGIN
    UPDATE "Clients" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Expenses_CreationTimestamp" AFTER INSERT ON "Expenses" FOR EACH ROW
BEGIN
    UPDATE "Expenses" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Expenses_ModificationTimestamp" AFTER UPDATE ON "Expenses" FOR EACH ROW
BEGIN
    UPDATE "Expenses" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Invoices_CreationTimestamp" AFTER INSERT ON "Invoices" FOR EACH ROW
BEGIN
    UPDATE "Invoices" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Invoices_ModificationTimestamp" AFTER UPDATE ON "Invoices" FOR EACH ROW
BEGIN
    UPDATE "Invoices" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "PagePriceGroups_CreationTimestamp" AFTER INSERT ON "PagePriceGroups" FOR EACH ROW
BEGIN
    UPDATE "PagePriceGroups" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "PagePriceGroups_ModificationTimestamp" AFTER UPDATE ON "PagePriceGroups" FOR EACH ROW
BEGIN
    UPDATE "PagePriceGroups" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
