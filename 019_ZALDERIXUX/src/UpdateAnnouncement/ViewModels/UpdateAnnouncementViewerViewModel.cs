/*
 * View models that show update announcements. The viewer keeps only HelpdocAnnouncementV1 entries,
 * wraps each one in a per-announcement view model and selects the first. Each wrapper parses its
 * message bytes into an article once, at construction, and bundles the document service, template
 * resolver, link navigator and cross-reference handler as FlowDocumentBuilderServiceOptions.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using ReactiveUI;
using ZALDERIX.Documentation;
using ZALDERIX.Services.Update.Channels;
using ZALDERIX.UX.Documentation;
using ZALDERIX.UX.Documentation.ViewModels;
using ZALDERIX.UX.Documentation.Views;

namespace ZALDERIX.UX.UpdateAnnouncement.ViewModels;

public sealed class UpdateAnnouncementViewerViewModel : UXViewModel {
   public IReadOnlyList<HelpdocUpdateAnnouncementViewModel> Announcements { get; }
   public bool AnyAnnouncements => this.Announcements.Any();

   private HelpdocUpdateAnnouncementViewModel? _selectedAnnouncement;
   public HelpdocUpdateAnnouncementViewModel? SelectedAnnouncement {
      get => this._selectedAnnouncement;
      set => this.RaiseAndSetIfChanged(ref this._selectedAnnouncement, value);
   }

   public UpdateAnnouncementViewerViewModel(IEnumerable<Announcement> announcements, IServiceProvider serviceProvider) {
      // Announcements of any other type are dropped here, so they count toward neither the list
      // nor AnyAnnouncements.
      this.Announcements = announcements
         .OfType<HelpdocAnnouncementV1>()
         .Select(a => new HelpdocUpdateAnnouncementViewModel(a, serviceProvider))
         .ToList();

      // Null when no announcement survives the filter.
      this.SelectedAnnouncement = this.Announcements.FirstOrDefault();
   }
}

public sealed class HelpdocUpdateAnnouncementViewModel : UXViewModel {
   public HelpdocAnnouncementV1 Announcement { get; }
   public string Title => this.Announcement.Title;

   /// <summary>
   /// Uses the policy's NotBefore when the enablement is an EnablementPolicyV1; otherwise falls
   /// back to PostedOn.
   /// </summary>
   public DateTimeOffset Date => (this.Announcement.Enablement as EnablementPolicyV1)?.NotBefore ?? this.Announcement.PostedOn;

   private HistoryNode? _historyNode;
   public HistoryNode? Article {
      get => this._historyNode;
      private set => this.RaiseAndSetIfChanged(ref this._historyNode, value);
   }

   public FlowDocumentBuilderServiceOptions ServiceOptions { get; }

   public HelpdocUpdateAnnouncementViewModel(HelpdocAnnouncementV1 announcement, IServiceProvider serviceProvider) {
      this.Announcement = announcement;

      // The message bytes are copied into an array and read as one article by a new DocService for
      // each announcement.
      DocService svc = new DocServiceBuilder().LoadArticle(new MemoryStream(this.Announcement.Message.ToArray())).Build();

      this.Article = new(new ArticleNode(svc, this.Title, "announcement"), null, null);

      // GetRequiredService throws if no ILogger<LinkNavigator> is registered, so construction
      // fails at this point.
      this.ServiceOptions = new(svc, DefaultXmlDocServiceOptions.DefaultTemplateResolver, new LinkNavigator(serviceProvider.GetRequiredService<ILogger<LinkNavigator>>(), LinkNavigatorOptions.Default), NavigateXRef);
   }

   /// <summary>
   /// Cross-reference paths go to the shared HelpService instance to be shown.
   /// </summary>
   static void NavigateXRef(string path) => HelpService.Instance.Show(path);
}
