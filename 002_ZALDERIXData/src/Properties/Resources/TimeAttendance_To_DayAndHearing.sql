-- Each time and attendance entry becomes a day; the hearing it recorded becomes the day's first hearing.
UPDATE "TimeAttendances" SET "IsAttendanceDay" = 1;

INSERT INTO "Hearings" ("DayId", "CaseNumber", "CaseCaption", "City", "HearingType", "JudgeInitials", "JudgeType", "JudgeCapacity", "OrdinaryPages", "RealtimePages", "Start", "End", "HoursForBreaks", "Notes", "CreationTimestamp", "ModificationTimestamp")
SELECT "Id", "CaseNo", "Caption", "Place", "Hearing", "Judge", 0, 0, "OrdinaryPages", "RealtimePages", '00:00:00', '00:00:00', '0.0', NULL, "CreationTimestamp", "ModificationTimestamp"
FROM "TimeAttendances"
WHERE "CaseNo" IS NOT NULL OR "Caption" IS NOT NULL OR "Hearing" IS NOT NULL OR "Judge" IS NOT NULL;

CREATE TRIGGER "Hearings_CreationTimestamp" AFTER INSERT ON "Hearings" FOR EACH ROW
BEGIN
    UPDATE "Hearings" SET "CreationTimestamp" = CURRENT_TIMESTAMP, "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
CREATE TRIGGER "Hearings_ModificationTimestamp" AFTER UPDATE ON "Hearings" FOR EACH ROW
BEGIN
    UPDATE "Hearings" SET "ModificationTimestamp" = CURRENT_TIMESTAMP WHERE rowid = NEW.rowid;
END;
